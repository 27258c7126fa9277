/*
 * Defines the author entity for an Entity Framework object context: scalar properties hold the
 * key, first and last name, e-mail address and a picture as bytes, and a navigation collection
 * reaches the posts linked through the FK_Beitrag_Autor association. Every setter wraps the field
 * write between ReportPropertyChanging and ReportPropertyChanged, so the change tracker of the
 * owning context sees each edit. The Beitrag collection is the other end of Beitrag.Autor, so both
 * navigate the same relationship data.
 */
namespace AzureBlog_Modell
{
    using System;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    
    /// <summary>
    /// IsReference=true makes the data contract serializer keep object identity, so the cycle
    /// between an author and its posts is written as references instead of recursing.
    /// </summary>
    [Serializable()]
    [DataContract(IsReference=true)]
    [EdmEntityTypeAttribute(NamespaceName="AzureBlogModell", Name="Autor")]
    public class Autor : EntityObject
    {
        /// <summary>
        /// Sets only the key; the names, e-mail and picture stay null until assigned.
        /// </summary>
        public static Autor CreateAutor(global::System.Int32 autorID)
        {
            return new Autor {AutorID = autorID};
        }

        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 AutorID
        {
            get
            {
                return _AutorID;
            }
            set
            {
                // The key setter skips notification when the value is unchanged, while the non-key
                // setters below notify on every assignment, even of an equal value.
                if (_AutorID != value)
                {
                    ReportPropertyChanging("AutorID");
                    _AutorID = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("AutorID");
                }
            }
        }
        private global::System.Int32 _AutorID;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String Vorname
        {
            get
            {
                return _Vorname;
            }
            set
            {
                ReportPropertyChanging("Vorname");
                // The true argument marks the value as nullable, so assigning null to clear the
                // first name is accepted.
                _Vorname = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Vorname");
            }
        }
        private global::System.String _Vorname;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String Nachname
        {
            get
            {
                return _Nachname;
            }
            set
            {
                ReportPropertyChanging("Nachname");
                _Nachname = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Nachname");
            }
        }
        private global::System.String _Nachname;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String EMail
        {
            get
            {
                return _EMail;
            }
            set
            {
                ReportPropertyChanging("EMail");
                _EMail = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("EMail");
            }
        }
        private global::System.String _EMail;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Byte[] Bild
        {
            get
            {
                return StructuralObject.GetValidValue(_Bild);
            }
            set
            {
                ReportPropertyChanging("Bild");
                _Bild = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Bild");
            }
        }
        private global::System.Byte[] _Bild;

        /// <summary>
        /// Excluded from XML and SOAP serialization but kept as a data member, so only the data
        /// contract serializer carries the posts.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("AzureBlogModell", "FK_Beitrag_Autor", "Beitrag")]
        public EntityCollection<Beitrag> Beitrag
        {
            get
            {
                // The association and role strings must match the model exactly; a mismatch is not
                // caught at compile time and only shows when this getter runs.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Beitrag>("AzureBlogModell.FK_Beitrag_Autor", "Beitrag");
            }
            set
            {
                // A null assignment is ignored, so the collection cannot be cleared by setting
                // null; a non-null collection is attached to this entity through
                // InitializeRelatedCollection.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Beitrag>("AzureBlogModell.FK_Beitrag_Autor", "Beitrag", value);
                }
            }
        }
    }
}

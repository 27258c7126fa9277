/*
 * Defines the category entity with an integer key, a nullable name and a collection of posts on
 * the Kategorie_Beitrag association, whose other end is Beitrag.Kategorie. Setters notify the
 * context's change tracker around each field write, and the key setter does so only when the value
 * actually changes.
 */
namespace AzureBlog_Modell
{
    using System;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    
    [Serializable()]
    [DataContract(IsReference=true)]
    [EdmEntityTypeAttribute(NamespaceName="AzureBlogModell", Name="Kategorie")]
    public class Kategorie : EntityObject
    {
        /// <summary>
        /// Only the key is set; KategorieName stays null until assigned.
        /// </summary>
        public static Kategorie CreateKategorie(global::System.Int32 kategorieID)
        {
            return new Kategorie {KategorieID = kategorieID};
        }

        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 KategorieID
        {
            get
            {
                return _KategorieID;
            }
            set
            {
                if (_KategorieID != value)
                {
                    ReportPropertyChanging("KategorieID");
                    _KategorieID = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("KategorieID");
                }
            }
        }
        private global::System.Int32 _KategorieID;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String KategorieName
        {
            get
            {
                return _KategorieName;
            }
            set
            {
                ReportPropertyChanging("KategorieName");
                // Null is allowed here, and Beitrag.Kategorien then contributes an empty entry to
                // its joined list.
                _KategorieName = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("KategorieName");
            }
        }
        private global::System.String _KategorieName;

        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("AzureBlogModell", "Kategorie_Beitrag", "Beitrag")]
        public EntityCollection<Beitrag> Beitrag
        {
            get
            {
                // Adding a post here also adds this category to that post's Kategorie collection,
                // because both ends share the one relationship the context tracks.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Beitrag>("AzureBlogModell.Kategorie_Beitrag", "Beitrag");
            }
            set
            {
                // Null is ignored, so assigning null leaves the current collection in place.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Beitrag>("AzureBlogModell.Kategorie_Beitrag", "Beitrag", value);
                }
            }
        }
    }
}

/*
 * Defines the post entity: a key, a nullable author ID, a date, a title and a text, plus
 * navigation to one author through FK_Beitrag_Autor and to many categories through
 * Kategorie_Beitrag. Setters report each change to the context's change tracker before and after
 * writing the field. Two read-only helpers, AutorName and Kategorien, build display strings and
 * load the related data they need on demand, so they need the entity to be attached to a context
 * whenever that data is not loaded yet.
 */
namespace AzureBlog_Modell
{
    using System;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    
    [Serializable()]
    [DataContract(IsReference=true)]
    [EdmEntityTypeAttribute(NamespaceName="AzureBlogModell", Name="Beitrag")]
    public class Beitrag : EntityObject
    {
        public static Beitrag CreateBeitrag(global::System.Int32 beitragID)
        {
            return new Beitrag {BeitragID = beitragID};
        }

        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 BeitragID
        {
            get
            {
                return _BeitragID;
            }
            set
            {
                // Only the key setter compares before notifying; the other setters report even
                // when the new value equals the old one.
                if (_BeitragID != value)
                {
                    ReportPropertyChanging("BeitragID");
                    _BeitragID = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("BeitragID");
                }
            }
        }
        private global::System.Int32 _BeitragID;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int32> AutorID
        {
            get
            {
                return _AutorID;
            }
            set
            {
                ReportPropertyChanging("AutorID");
                _AutorID = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("AutorID");
            }
        }
        private Nullable<global::System.Int32> _AutorID;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> Datum
        {
            get
            {
                return _Datum;
            }
            set
            {
                ReportPropertyChanging("Datum");
                _Datum = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Datum");
            }
        }
        private Nullable<global::System.DateTime> _Datum;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String Titel
        {
            get
            {
                return _Titel;
            }
            set
            {
                ReportPropertyChanging("Titel");
                _Titel = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Titel");
            }
        }
        private global::System.String _Titel;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String Text
        {
            get
            {
                return _Text;
            }
            set
            {
                ReportPropertyChanging("Text");
                _Text = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Text");
            }
        }
        private global::System.String _Text;

        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("AzureBlogModell", "FK_Beitrag_Autor", "Autor")]
        public Autor Autor
        {
            get
            {
                // Reads and writes through the same EntityReference that AutorReference exposes,
                // so setting Autor changes the relationship the context tracks.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Autor>("AzureBlogModell.FK_Beitrag_Autor", "Autor").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Autor>("AzureBlogModell.FK_Beitrag_Autor", "Autor").Value = value;
            }
        }

        /// <summary>
        /// Hidden from designer property grids; exposes the reference itself so callers can check
        /// IsLoaded and call Load, as AutorName does.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Autor> AutorReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Autor>("AzureBlogModell.FK_Beitrag_Autor", "Autor");
            }
            set
            {
                // Null is ignored here, as in the collection setters.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Autor>("AzureBlogModell.FK_Beitrag_Autor", "Autor", value);
                }
            }
        }

        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("AzureBlogModell", "Kategorie_Beitrag", "Kategorie")]
        public EntityCollection<Kategorie> Kategorie
        {
            get
            {
                // Kategorie_Beitrag is also used by Kategorie.Beitrag with both ends as
                // collections, so a post can have many categories and a category many posts.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Kategorie>("AzureBlogModell.Kategorie_Beitrag", "Kategorie");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Kategorie>("AzureBlogModell.Kategorie_Beitrag", "Kategorie", value);
                }
            }
        }

        public string AutorName
        {
            get
            {
                // Loads the author explicitly if needed, then joins first and last name with one
                // space; a null part becomes an empty string, so Vorname "X" with Nachname null
                // gives "X ".
                if (!AutorReference.IsLoaded) AutorReference.Load();
                return Autor.Vorname + " " + Autor.Nachname; 
            }
        }

        public string Kategorien
        {
            get
            {
                
                // Loads all related categories once if needed, then projects their names in
                // collection order.
                if (!(this.Kategorie.IsLoaded)) this.Kategorie.Load();
                IEnumerable<string> kategorien = from k in Kategorie select k.KategorieName;
                // Joins with a comma and a space: names "A" and "B" give "A, B", a single category
                // gives just its name, and no categories give an empty string.
                return string.Join(", ", kategorien.ToList());
            }
        }
    }
}

/*
 * Exposes the three entity sets of AzureBlogModell through an Entity Framework ObjectContext,
 * creating each ObjectSet on first use and caching it in a private field. Every constructor turns
 * on lazy loading.
 */
namespace AzureBlog_Modell
{
    using System.Data.EntityClient;
    using System.Data.Objects;
    using System.Data.Objects.DataClasses;
    
    public class AzureBlogEntities : ObjectContext
    {
        private ObjectSet<Autor> _Autor;
        private ObjectSet<Beitrag> _Beitrag;
        private ObjectSet<Kategorie> _Kategorie;
    
        /// <summary>
        /// Looks up the connection string named AzureBlogEntities in the application configuration;
        /// the second argument is the default container name used to resolve entity set names such
        /// as "Autor".
        /// </summary>
        public AzureBlogEntities()
            : base(@"name=AzureBlogEntities", "AzureBlogEntities")
        {
            ContextOptions.LazyLoadingEnabled = true;
        }

        public AzureBlogEntities(string connectionString)
            : base(connectionString, "AzureBlogEntities")
        {
            ContextOptions.LazyLoadingEnabled = true;
        }

        public AzureBlogEntities(EntityConnection connection)
            : base(connection, "AzureBlogEntities")
        {
            ContextOptions.LazyLoadingEnabled = true;
        }

        public ObjectSet<Autor> Autor
        {
            get
            {
                // Created on the first read and kept, so later reads return the same ObjectSet
                // instance for this context.
                if (_Autor  == null)
                {
                    _Autor = CreateObjectSet<Autor>("Autor");
                }
                return _Autor;
            }
        }

        public ObjectSet<Beitrag> Beitrag
        {
            get
            {
                if (_Beitrag  == null)
                {
                    _Beitrag = CreateObjectSet<Beitrag>("Beitrag");
                }
                return _Beitrag;
            }
        }

        public ObjectSet<Kategorie> Kategorie
        {
            get
            {
                if (_Kategorie  == null)
                {
                    _Kategorie = CreateObjectSet<Kategorie>("Kategorie");
                }
                return _Kategorie;
            }
        }

        public void AddToAutor(Autor autor)
        {
            // The string must equal the entity set name; AddObject puts the entity into the Added
            // state, written on the next SaveChanges.
            base.AddObject("Autor", autor);
        }

        public void AddToBeitrag(Beitrag beitrag)
        {
            base.AddObject("Beitrag", beitrag);
        }

        public void AddToKategorie(Kategorie kategorie)
        {
            base.AddObject("Kategorie", kategorie);
        }
    }
}

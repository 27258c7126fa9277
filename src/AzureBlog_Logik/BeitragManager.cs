/*
 * Creates posts, links them to categories and lists them newest first, all through one context
 * held by the instance and released in Dispose.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AzureBlog_Modell;

namespace AzureBlog_Logik
{
    public class BeitragManager : IDisposable
    {
        public Beitrag Create(int AutorID,  string Titel, string Text)
        {
            Beitrag b = new Beitrag();
            b.AutorID = AutorID;
            b.Text = Text;
            b.Titel = Titel;
            
            // The timestamp is the server's local time, and both GetAll overloads sort on it in
            // descending order.
            b.Datum = DateTime.Now;
            modell.Beitrag.AddObject(b);
            modell.SaveChanges();
            return b;
        }
        public List<Beitrag> GetAll()
        {
            // Author and categories are loaded eagerly in the same query, so callers can read them
            // from each returned post.
            return modell.Beitrag.Include("Autor").Include("Kategorie").OrderByDescending(b => b.Datum).ToList();
        }
        public List<Beitrag> GetAll(int AutorID)
        {
            return modell.Beitrag.Include("Autor").Include("Kategorie").Where(b => b.AutorID == AutorID).OrderByDescending(b => b.Datum).ToList();
        }

        private AzureBlogEntities modell = EFContextFactory.Create();

        public void AddKategorieToBeitrag(int beitragID, int kategorieID)
        {
            var b = modell.Beitrag.Where(x => x.BeitragID == beitragID).SingleOrDefault();
            var k = modell.Kategorie.Where(x => x.KategorieID == kategorieID).SingleOrDefault();

            // Adding to the navigation collection and then saving writes the link between the post
            // and the category.
            b.Kategorie.Add(k);
            modell.SaveChanges();

        }

        public void Dispose()
        {
            modell.Dispose();
        }
    }
}

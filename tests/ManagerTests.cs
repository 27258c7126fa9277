/*
 * Integration tests for the three managers and the AzureBlogEntities context, run against the
 * database named in the AzureBlogEntities connection string. xUnit builds a new instance for each
 * test, so the constructor inserts a fresh author with a GUID address and two categories every
 * time, and each test works with its own rows even though rows from earlier tests remain.
 * ZweiBeitraege adds two posts for that author, tags the second with both categories and returns
 * them newest first. The last test redirects the managers through ServiceConfiguration.cscfg,
 * which is why parallel runs are switched off.
 */
using System;
using System.Configuration;
using System.Data.EntityClient;
using System.IO;
using System.Linq;
using System.Security;
using AzureBlog_Logik;
using AzureBlog_Modell;
using Xunit;

// ServiceConfiguration.cscfg gilt fuer den ganzen Prozess: die Tests laufen nacheinander
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AzureBlog_Tests
{
    public class ManagerTests
    {
        /// <summary>
        /// The GUID keeps the address unique across instances and runs. The mixed-case domain lets
        /// the lookup test compare against a fully upper-cased address.
        /// </summary>
        private readonly Autor autor = new Autor { Vorname = "Anna", Nachname = "Blog", EMail = Guid.NewGuid() + "@Blog.DE" };
        private readonly Kategorie azure = new Kategorie { KategorieName = "Azure" };
        private readonly Kategorie sql = new Kategorie { KategorieName = "SQL" };

        public ManagerTests()
        {
            // Autoren und Kategorien kommen nur ueber den Kontext hinein
            using (var modell = new AzureBlogEntities())
            {
                modell.AddToAutor(autor);
                modell.AddToKategorie(azure);
                modell.AddToKategorie(sql);
                // After SaveChanges the same objects carry their generated AutorID and
                // KategorieID, which the tests read from these fields.
                modell.SaveChanges();
            }
        }

        private Beitrag[] ZweiBeitraege()
        {
            using (var manager = new BeitragManager())
            {
                var erster = manager.Create(autor.AutorID, "Erster", "Text 1");
                var zweiter = manager.Create(autor.AutorID, "Zweiter", "Text 2");
                manager.AddKategorieToBeitrag(zweiter.BeitragID, azure.KategorieID);
                manager.AddKategorieToBeitrag(zweiter.BeitragID, sql.KategorieID);
                // Returned as [zweiter, erster], the order GetAll is expected to deliver.
                return new[] { zweiter, erster };
            }
        }

        private static string Sortiert(string kategorien)
        {
            // The order inside the category string is not fixed, so it is split on commas, trimmed
            // and sorted: "SQL, Azure" becomes "Azure, SQL".
            return string.Join(", ", kategorien.Split(',').Select(k => k.Trim()).OrderBy(k => k));
        }

        [Fact]
        public void AutorManagerFindetNachIDUndEMail()
        {
            using (var manager = new AutorManager())
            {
                Assert.Contains(manager.GetAll(), a => a.AutorID == autor.AutorID);
                Assert.Equal(autor.EMail, manager.Get(autor.AutorID).EMail);
                // The whole stored address is upper-cased to check that lookup by e-mail ignores
                // case.
                Assert.Equal(autor.AutorID, manager.Get(autor.EMail.ToUpper()).AutorID);
                // An unknown ID and an unknown address must both give null rather than throw.
                Assert.Null(manager.Get(-1));
                Assert.Null(manager.Get("unbekannt@blog.de"));
            }
        }

        [Fact]
        public void CreateSpeichertMitDatum()
        {
            Beitrag beitrag;
            using (var manager = new BeitragManager()) beitrag = manager.Create(autor.AutorID, "Titel", "Text");
            using (var modell = new AzureBlogEntities())
            {
                var gelesen = modell.Beitrag.Single(b => b.BeitragID == beitrag.BeitragID);
                Assert.Equal("Titel", gelesen.Titel);
                // Datum is set by Create, not by the caller. It must be local time within the last
                // minute.
                Assert.InRange(gelesen.Datum.Value, DateTime.Now.AddMinutes(-1), DateTime.Now);
            }
        }

        [Fact]
        public void GetAllNeuesteZuerstMitAutorUndKategorien()
        {
            var beitraege = ZweiBeitraege();
            using (var manager = new BeitragManager())
            {
                var alle = manager.GetAll();
                Assert.Equal(beitraege[0].BeitragID, alle[0].BeitragID);
                // Nothing has touched the navigation properties yet, so both must already have
                // been loaded by the GetAll query itself.
                Assert.True(alle[0].AutorReference.IsLoaded && alle[0].Kategorie.IsLoaded);
                Assert.Equal("Anna Blog", alle[0].AutorName);
                Assert.Equal("Azure, SQL", Sortiert(alle[0].Kategorien));
                // Because this author is new, exactly these two posts must come back for the
                // filtered call, still newest first.
                Assert.Equal(beitraege.Select(b => b.BeitragID), manager.GetAll(autor.AutorID).Select(b => b.BeitragID));
            }
        }

        [Fact]
        public void AddKategorieToBeitragVerbindetBeide()
        {
            // The link is checked from the category side in a new context, so it must have been
            // written to the database, not only held in memory.
            var beitrag = ZweiBeitraege()[0];
            using (var modell = new AzureBlogEntities())
                Assert.Contains(modell.Kategorie.Single(k => k.KategorieID == sql.KategorieID).Beitrag, b => b.BeitragID == beitrag.BeitragID);
        }

        [Fact]
        public void KategorieManagerFindetNachID()
        {
            using (var manager = new KategorieManager())
            {
                Assert.Contains(manager.GetAll(), k => k.KategorieID == azure.KategorieID);
                Assert.Equal("SQL", manager.Get(sql.KategorieID).KategorieName);
                Assert.Null(manager.Get(-1));
            }
        }

        [Fact]
        public void AutorNameUndKategorienLadenNach()
        {
            // The post is read by a plain context query without a manager, so AutorName and
            // Kategorien must load the author and categories on demand.
            var id = ZweiBeitraege()[0].BeitragID;
            using (var modell = new AzureBlogEntities())
            {
                var beitrag = modell.Beitrag.Single(b => b.BeitragID == id);
                Assert.Equal("Anna Blog", beitrag.AutorName);
                Assert.Equal("Azure, SQL", Sortiert(beitrag.Kategorien));
            }
        }

        [Fact]
        public void KontextMitAllenKonstruktoren()
        {
            // Covers the constructors that take a connection string and an EntityConnection,
            // besides the parameterless one.
            string verbindung = ConfigurationManager.ConnectionStrings["AzureBlogEntities"].ConnectionString;
            using (var modell = new AzureBlogEntities(verbindung))
            {
                // Only AutorID and Titel are set. Single below works because the author is new and
                // has only this post.
                modell.AddToBeitrag(new Beitrag { AutorID = autor.AutorID, Titel = "Direkt" });
                modell.SaveChanges();
            }
            using (var modell = new AzureBlogEntities(new EntityConnection(verbindung)))
                Assert.Equal("Direkt", modell.Autor.Single(a => a.AutorID == autor.AutorID).Beitrag.Single().Titel);
        }

        [Fact]
        public void RolleNimmtIhreEinstellung()
        {
            // If the configured string lacks "Database=azureblog", nothing is replaced, and the
            // final assertion fails because the author is then in the main database.
            string rolle = ConfigurationManager.ConnectionStrings["AzureBlogEntities"].ConnectionString.Replace("Database=azureblog", "Database=azureblog_rolle");
            var andere = new Autor { EMail = Guid.NewGuid() + "@rolle.de" };
            using (var modell = new AzureBlogEntities(rolle))
            {
                modell.AddToAutor(andere);
                modell.SaveChanges();
            }
            string datei = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ServiceConfiguration.cscfg");
            // SecurityElement.Escape keeps quotes and ampersands in the connection string valid
            // inside the XML attribute.
            File.WriteAllText(datei, "<ServiceConfiguration><Role><ConfigurationSettings><Setting name=\"AzureBlogEntities\" value=\""
                + SecurityElement.Escape(rolle) + "\" /></ConfigurationSettings></Role></ServiceConfiguration>");
            try
            {
                // While the file exists, a new AutorManager takes its connection from the role
                // setting and finds the author in the second database.
                using (var manager = new AutorManager()) Assert.NotNull(manager.Get(andere.EMail));
            }
            finally
            {
                // The file is deleted in finally so a failed assertion cannot leave it behind to
                // redirect later tests.
                File.Delete(datei);
            }
            // Without the file the manager is back on the configured database, where this author
            // was never saved.
            using (var manager = new AutorManager()) Assert.Null(manager.Get(andere.EMail));
        }
    }
}

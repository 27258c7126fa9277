/*
 * Seeds two authors and three categories straight through the AzureBlogEntities context, then
 * reads the authors back through AutorManager. It then uses KategorieManager and BeitragManager to
 * create three posts with categories and print all posts, one author's posts and all category
 * names. The seeding has to come first, because the posts need the authors' AutorID and the
 * categories' KategorieID. Any exception ends the run with the whole exception chain printed and
 * exit code 1.
 */
using System;
using System.Linq;
using AzureBlog_Logik;
using AzureBlog_Modell;
using ZentaVia;

namespace Beispiel
{
    /// <summary>
    /// Zeigt die Manager des Blogs an einer leeren Datenbank (stubs/datenbank.sh)
    /// </summary>
    class Program
    {
        static void Main()
        {
            try
            {
                using (var modell = new AzureBlogEntities())
                {
                    modell.AddToAutor(new Autor { Vorname = "Anna", Nachname = "Schmidt", EMail = "anna@blog.de" });
                    modell.AddToAutor(new Autor { Vorname = "Ben", Nachname = "Meier", EMail = "ben@blog.de" });
                    foreach (var name in new[] { "Azure", "SQL", "C#" }) modell.AddToKategorie(new Kategorie { KategorieName = name });
                    modell.SaveChanges();
                }

                Autor anna, ben;
                using (var autoren = new AutorManager())
                {
                    anna = autoren.Get("ANNA@Blog.DE");
                    ben = autoren.Get("ben@blog.de");
                    Console.WriteLine("Autoren:");
                    foreach (var a in autoren.GetAll()) Console.WriteLine("  {0} {1} <{2}>", a.Vorname, a.Nachname, a.EMail);
                }

                using (var kategorien = new KategorieManager())
                using (var beitraege = new BeitragManager())
                {
                    // Maps each category name to its ID. ToDictionary throws ArgumentException if
                    // a name occurs twice, for example when the database already held these
                    // categories before the seeding above.
                    var k = kategorien.GetAll().ToDictionary(x => x.KategorieName, x => x.KategorieID);
                    // Create returns the new post, and its BeitragID is used at once to attach
                    // categories.
                    var b = beitraege.Create(anna.AutorID, "Hallo Azure", "Der erste Beitrag.");
                    beitraege.AddKategorieToBeitrag(b.BeitragID, k["Azure"]);
                    b = beitraege.Create(ben.AutorID, "Daten in der Wolke", "Azure SQL statt eigenem Server.");
                    beitraege.AddKategorieToBeitrag(b.BeitragID, k["Azure"]);
                    beitraege.AddKategorieToBeitrag(b.BeitragID, k["SQL"]);
                    b = beitraege.Create(anna.AutorID, "EF4 und C#", "Das Modell als ObjectContext.");
                    beitraege.AddKategorieToBeitrag(b.BeitragID, k["C#"]);

                    Console.WriteLine("Alle Beitraege, neueste zuerst:");
                    foreach (var x in beitraege.GetAll()) Zeigen(x);
                    Console.WriteLine("Beitraege von " + anna.Vorname + ":");
                    foreach (var x in beitraege.GetAll(anna.AutorID)) Zeigen(x);
                    Console.WriteLine("Kategorien: " + string.Join(", ", kategorien.GetAll().Select(x => x.KategorieName)));
                }
            }
            catch (Exception ex)
            {
                // Prints the outer exception and each inner one as a "type: message" line, the
                // format the extension tests check.
                Console.WriteLine(ex.GetWholeMessage());
                Environment.ExitCode = 1;
            }
        }

        static void Zeigen(Beitrag b)
        {
            // Datum is shown to the millisecond so that posts created moments apart can still be
            // told apart.
            Console.WriteLine("  {0:yyyy-MM-dd HH:mm:ss.fff}  {1} ({2}) [{3}]", b.Datum, b.Titel, b.AutorName, b.Kategorien);
        }
    }
}

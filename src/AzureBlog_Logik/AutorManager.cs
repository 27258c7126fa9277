/*
 * Reads authors through one Entity Framework context created with the instance and released by
 * Dispose, so every manager must be disposed after use.
 */
using AzureBlog_Modell;
using System;
using System.Collections.Generic;
using System.Linq;

namespace AzureBlog_Logik
{
    public class AutorManager : IDisposable
    {
        private AzureBlogEntities modell = EFContextFactory.Create();

        public List<Autor> GetAll()
        {
            return modell.Autor.ToList();
        }

        public Autor Get(int AutorID)
        {
            return modell.Autor.Where(b => b.AutorID == AutorID).SingleOrDefault();
        }

        public Autor Get(string EMail)
        {
            // Lowering both sides makes the address match case-insensitive; SingleOrDefault
            // returns null when no author matches.
            return modell.Autor.Where(b => b.EMail.ToLower() == EMail.ToLower()).SingleOrDefault();
        }

        public void Dispose()
        {
            modell.Dispose();
        }
    }
}

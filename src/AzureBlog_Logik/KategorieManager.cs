/*
 * Reads categories through a context owned by the instance; Get returns null when no ID matches,
 * and Dispose releases the context.
 */
using AzureBlog_Modell;
using System;
using System.Collections.Generic;
using System.Linq;

namespace AzureBlog_Logik
{
    public class KategorieManager : IDisposable
    {
        public List<Kategorie> GetAll()
        {
            return modell.Kategorie.ToList();
        }

        public Kategorie Get(int ID)
        {
            return modell.Kategorie.Where(x => x.KategorieID == ID).SingleOrDefault();
        }

        private AzureBlogEntities modell = EFContextFactory.Create();

        

        public void Dispose()
        {
            modell.Dispose();
        }
    }
}

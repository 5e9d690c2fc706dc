/*
 * Loads every Hardness row from HardnessesDbContext once, in the static constructor on first use
 * of the class, and exposes it as an in-memory list; later database changes are not seen.
 */
using System.Collections.Generic;
using System.Linq;
using Ixritra.Client.DataProviders.DbContexts;
using Ixritra.Client.Global.Models;

namespace Ixritra.Client.DataProviders
{
    public static class HardnessesProvider
    {
        #region Constructors

        static HardnessesProvider()
        {
            using (var context = new HardnessesDbContext())
            {
                Hardnesses = context.Hardnesses.ToList();
            }
        }

        #endregion

        #region Properties

        public static IEnumerable<Hardness> Hardnesses { get; }

        #endregion
    }
}

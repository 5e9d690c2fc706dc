/*
 * Exposes one shared IEditionManager, a FreeEditionManager created once on first use of the class.
 */
using Ixritra.Client.Global.Interfaces;
using Ixritra.Client.Global.Models;

namespace Ixritra.Client.Global
{
    public static class Instances
    {
        public static IEditionManager EditionManager { get; }

        static Instances()
        {
            EditionManager = new FreeEditionManager();
        }
    }
}

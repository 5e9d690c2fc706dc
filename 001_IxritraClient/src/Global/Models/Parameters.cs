/*
 * A minimal IParameters implementation in which both the type name and the version number can be
 * set freely.
 */
using System.Reflection;
using Ixritra.Client.Global.Interfaces;

namespace Ixritra.Client.Global.Models {
    [Obfuscation]
    public class Parameters : IParameters {
        #region Implementation of IParameters

        public string TypeName { get; set; }

        public int VersionNumber { get; set; }

        #endregion
    }
}

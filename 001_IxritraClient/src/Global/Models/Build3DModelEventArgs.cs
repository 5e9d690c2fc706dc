/*
 * Asks for a ThreeDPane view through the base class for the given parameters. It adds an
 * UseSphericalInvolute flag, which the constructor sets and which can be changed later.
 */
using Ixritra.Client.Global.Interfaces;
using Ixritra.Client.ThreeD.ThreeDView;

namespace Ixritra.Client.Global.Models {
    public class Build3DModelEventArgs : OpenPaneEventArgs {
        public Build3DModelEventArgs(IParameters parameter, bool useSphericalInvolute) : base(typeof(ThreeDPane), parameter) {
            UseSphericalInvolute = useSphericalInvolute;
        }

        #region Public Properties

        public bool UseSphericalInvolute {
            get;
            set;
        }

        #endregion
    }
}

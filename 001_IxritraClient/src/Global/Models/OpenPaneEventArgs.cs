/*
 * Carries the view type to open and the parameters object to give it. Both are set only in the
 * constructor, since neither property has a setter.
 */
using System;
using System.Reflection;
using Ixritra.Client.Global.Interfaces;

namespace Ixritra.Client.Global.Models {
    [Obfuscation]
    public class OpenPaneEventArgs {
        public OpenPaneEventArgs(Type viewType, IParameters parameters) {
            ViewType = viewType;
            Parameters = parameters;
        }

        #region Public Properties

        public Type ViewType {
            get;
        }

        public IParameters Parameters {
            get;
        }

        #endregion
    }
}

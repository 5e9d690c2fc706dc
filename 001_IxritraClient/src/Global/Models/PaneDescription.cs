/*
 * A settable description of a pane that links display text and an icon source to its view,
 * view-model and handled model types. Only IsVisible gets a starting value, true.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Ixritra.Client.Global.Models {
    [Obfuscation]
    public class PaneDescription {
        public PaneDescription() {
            IsVisible = true;
        }

        #region Public Properties

        public bool IsVisible { get; set; }

        public IEnumerable<Type> ModelTypesCanHandle { get; set; }

        public string Name { get; set; }

        public string Title { get; set; }

        public Type ViewModelType { get; set; }

        public Type ViewType { get; set; }

        public string IconSource { get; set; }

        #endregion
    }
}

/*
 * Holds the state the main window binds to: the module list, the open panes, the selected pane,
 * the busy text and the server name. AddPane either selects an already open pane of the same view
 * type and passes the parameters on to it, or builds a new view through CreateView and appends it.
 * ClosePane asks the pane's view model through PreviewClose, removes the pane, moves the selection
 * to its left neighbour and only then disposes the view model. Every change of selection tells the
 * old and new view models, and WPF re-queries the state of its commands.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Ixritra.Client.BevelGear;
using Ixritra.Client.CommonTools;
using Ixritra.Client.CustomTools;
using Ixritra.Client.ExternalCylindricalGear;
using Ixritra.Client.Global.Interfaces;
using Ixritra.Client.Global.Models;
using Ixritra.Client.InvoluteSpline;
using Ixritra.Client.Miscellaneous;
using Ixritra.Client.NgwPlanetaryGearTrain;
using Ixritra.Client.OneToothDifferenceCycloidalGear;
using Ixritra.Client.Properties;
using Ixritra.Client.ThreeD;
using Ixritra.Client.ZaWormWithHelicalGear;
using Ixritra.Client.ZiWormWithHelicalGear;

namespace Ixritra.Client.MainWindow
{
    /// <summary>
    /// An open pane: its view, with the view model the view made.
    /// </summary>
    [Obfuscation]
    public class OpenedPane
    {
        public OpenedPane(PaneDescription description, IPaneView content)
        {
            Description = description;
            Content = content;
        }

        public PaneDescription Description { get; }

        public string Title => Description.Title;

        public IPaneView Content { get; }

        /// <summary>
        /// Not stored: it is read from the view on each access, so it is whatever the view exposes
        /// at that moment.
        /// </summary>
        public IPaneViewModel PaneViewModel => Content.PaneViewModel;
    }

    /// <summary>
    /// The main window's modules, open panes and busy state.
    /// </summary>
    public class MainWindowModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Stays null until Modules is first read.
        /// </summary>
        private IEnumerable<IModule> _modules;
        private OpenedPane _currentSelectedPane;
        private bool _isBusy;
        private string _busyContent;
        private string _serverName;

        /// <summary>
        /// Built once, on first use; the first module with a matching pane wins.
        /// </summary>
        [Obfuscation]
        public IEnumerable<IModule> Modules => _modules ?? (_modules = new List<IModule>
        {
            new MiscellaneousModule(),
            new CommonToolsModule(),
            new CustomToolsModule(),
            new ExternalCylindricalGearModule(),
            new NgwPlanetaryGearTrainModule(),
            new BevelGearModule(),
            new InvoluteSplineModule(),
            new ZaWormWithHelicalGearModule(),
            new ZiWormWithHelicalGearModule(),
            new OneToothDifferenceCycloidalGearModule(),
            new ThreeDModule()
        });

        /// <summary>
        /// The collection order is the tab order; ClosePane picks the next selection by index in
        /// it.
        /// </summary>
        [Obfuscation]
        public ObservableCollection<OpenedPane> Panes { get; } = new ObservableCollection<OpenedPane>();

        [Obfuscation]
        public OpenedPane CurrentSelectedPane
        {
            get => _currentSelectedPane;
            set
            {
                // OpenedPane does not override equality, so this compares references; setting the
                // same pane again raises nothing and does not call OnIsSelectedChanged.
                if (_currentSelectedPane == value)
                {
                    return;
                }

                // The old pane is told it lost the selection before the new one is told it gained
                // it; either side may be null.
                _currentSelectedPane?.PaneViewModel.OnIsSelectedChanged(false);
                _currentSelectedPane = value;
                _currentSelectedPane?.PaneViewModel.OnIsSelectedChanged(true);
                OnPropertyChanged();
                // Makes WPF ask every command's CanExecute again, since commands may depend on
                // which pane is selected.
                CommandManager.InvalidateRequerySuggested();
            }
        }

        [Obfuscation]
        public bool IsBusy
        {
            get => _isBusy;
            // Only StartUpgradeDatabase, StartConnectingServer and StopBusy change it.
            private set
            {
                _isBusy = value;
                OnPropertyChanged();
            }
        }

        [Obfuscation]
        public string BusyContent
        {
            get => _busyContent;
            private set
            {
                _busyContent = value;
                OnPropertyChanged();
            }
        }

        [Obfuscation]
        public string ServerName
        {
            get => _serverName;
            set
            {
                _serverName = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Opens the pane, or selects it where one of its view type is open already; given
        /// parameters are then opened in it (so an open 3D pane builds the new model).
        /// </summary>
        public void AddPane(PaneDescription pane, IParameters parameters, OpenParametersExtraConfig extraConfig = null)
        {
            if (pane == null)
            {
                return;
            }

            // Matches on the exact runtime type of the view, so two descriptions with the same
            // ViewType share one open pane.
            var opened = Panes.FirstOrDefault(x => x.Content.GetType() == pane.ViewType);
            if (opened != null)
            {
                CurrentSelectedPane = opened;
                // With null parameters the open pane is only selected and keeps its current
                // content.
                if (parameters != null)
                {
                    opened.PaneViewModel.OpenParametersFile(parameters, extraConfig);
                }

                return;
            }

            // A new view receives the parameters through its constructor rather than through
            // OpenParametersFile.
            opened = new OpenedPane(pane, CreateView(pane.ViewType, parameters, extraConfig));
            Panes.Add(opened);
            CurrentSelectedPane = opened;
        }

        /// <summary>
        /// Closes every open pane of the view type, as ClosePane does.
        /// </summary>
        public void RemovePane(Type viewType)
        {
            // ToList takes a copy first, because ClosePane removes from Panes and enumerating a
            // collection while it changes throws.
            foreach (var pane in Panes.Where(x => x.Content.GetType() == viewType).ToList())
            {
                ClosePane(pane);
            }
        }

        /// <summary>
        /// A pane whose view model declines closing stays open. Returns whether it closed.
        /// </summary>
        public bool ClosePane(OpenedPane pane)
        {
            if (!pane.PaneViewModel.PreviewClose())
            {
                return false;
            }

            // The index is taken before removal. Example: with A, B, C open and B (index 1)
            // selected, closing B leaves A, C and selects Panes[0], which is A; closing A at index
            // 0 selects Math.Max(0, -1) = 0, the pane that followed it.
            var index = Panes.IndexOf(pane);
            Panes.Remove(pane);
            if (CurrentSelectedPane == pane)
            {
                // Clearing the field directly means the setter does not call
                // OnIsSelectedChanged(false) on the pane that is being closed.
                _currentSelectedPane = null;
                CurrentSelectedPane = Panes.Count == 0 ? null : Panes[Math.Max(0, index - 1)];
            }

            // Disposed only after removal and reselection, so the selection change never reaches a
            // disposed view model.
            pane.PaneViewModel.Dispose();
            return true;
        }

        public void StartUpgradeDatabase()
        {
            // The text is set before IsBusy, so the indicator already shows it when it appears.
            BusyContent = "正在升级数据库, 请稍后...";
            IsBusy = true;
        }

        public void StartConnectingServer()
        {
            BusyContent = "正在连接服务器, 请稍后...";
            IsBusy = true;
        }

        public void StopBusy()
        {
            // BusyContent is kept; the next Start method replaces it.
            IsBusy = false;
        }

        /// <summary>
        /// Views take (parameters, extra config), (parameters) or nothing, as each declares.
        /// </summary>
        private static IPaneView CreateView(Type viewType, IParameters parameters, OpenParametersExtraConfig extraConfig)
        {
            // Constructors are tried from the most arguments to the fewest; a view with only an
            // (IParameters) constructor gets the parameters, and extraConfig is dropped. Null
            // arguments are passed through unchanged.
            var withExtraConfig = viewType.GetConstructor(new[] { typeof(IParameters), typeof(OpenParametersExtraConfig) });
            if (withExtraConfig != null)
            {
                return (IPaneView)withExtraConfig.Invoke(new object[] { parameters, extraConfig });
            }

            var withParameters = viewType.GetConstructor(new[] { typeof(IParameters) });
            if (withParameters != null)
            {
                return (IPaneView)withParameters.Invoke(new object[] { parameters });
            }

            // Needs a public parameterless constructor, otherwise this throws; a type that is not
            // an IPaneView fails at the cast.
            return (IPaneView)Activator.CreateInstance(viewType);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}

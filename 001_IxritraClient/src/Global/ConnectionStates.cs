/*
 * Keeps the client's connection status, edition and available modules as static state that the UI
 * can bind to. Setting IsConnected or Edition to a new value, or passing a different module list
 * to SetAvailableModules, goes through Update. Update draws a fresh random ConnectionId, which
 * raises StaticPropertyChanged, and then raises Events.ConnectionStatesUpdated. The static
 * constructor takes the starting edition from ApplicationSettingsProvider.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using Ixritra.Client.DataProviders;
using Ixritra.Shared.NetStandard.Enumerations;
using Ixritra.Shared.NetStandard.Models;
using MoreLinq;
using System;
using ModuleNames = Ixritra.Shared.NetStandard.Enumerations.ModuleNames;

namespace Ixritra.Client.Global
{
    [System.Reflection.Obfuscation()]
    public static class ConnectionStates
    {
        #region Property

        /// <summary>
        /// Update replaces this with a random number on each state change, so listeners of
        /// StaticPropertyChanged are told whenever any part of the state moves.
        /// </summary>
        private static int _connectionId;

        public static int ConnectionId
        {
            get => _connectionId;
            set
            {
                _connectionId = value;
                NotifyStaticPropertyChanged();
            }
        }

        private static readonly Random Random;

        private static bool _isConnected;

        public static bool IsConnected
        {
            get => _isConnected;
            set
            {
                // Only a real change triggers Update; setting the same value again raises no
                // events.
                if (_isConnected != value)
                {
                    _isConnected = value;
                    Update();
                }
            }
        }

        public static string ErrorMessage { get; set; }

        private static ApplicationEditions _edition;

        public static ApplicationEditions Edition
        {
            get => _edition;
            set
            {
                // 如果不是自由版或企业版，则设为自由版
                if (value != ApplicationEditions.Free && value != ApplicationEditions.Enterprise)
                {
                    value = ApplicationEditions.Free;
                }

                // The coercion runs before this comparison, so setting an unsupported edition
                // while already Free raises nothing.
                if (_edition != value)
                {
                    _edition = value;
                    Update();
                }
            }
        }

        public static ObservableCollection<Module> AvailableModules { get; }

        #endregion

        /// <summary>
        /// 静态属性更改事件, 以便绑定UI
        /// </summary>
        public static event System.EventHandler<PropertyChangedEventArgs> StaticPropertyChanged;

        static ConnectionStates()
        {
            Random = new Random();
            Edition = ApplicationSettingsProvider.ApplicationSettings.ApplicationEdition;
            AvailableModules = new ObservableCollection<Module>();
        }

        #region Helper method

        private static void NotifyStaticPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // The sender is null because the properties are static; propertyName comes from the
            // calling setter, e.g. "ConnectionId".
            StaticPropertyChanged?.Invoke(null, new PropertyChangedEventArgs(propertyName));
        }

        private static void Update()
        {
            // ConnectionId is assigned first, so StaticPropertyChanged fires before
            // ConnectionStatesUpdated.
            ConnectionId = Random.Next();
            Events.ConnectionStatesUpdated(null);
        }

        /// <summary>
        /// A null argument leaves everything as it is. The list counts as unchanged when every
        /// current module has a new one with the same Name and ExpirationTime and the counts match.
        /// For example, current {A, B} and new {B, A} with equal expirations returns early, while
        /// new {A, B, C} rebuilds the list. Status is not compared, so a change in status alone is
        /// not applied.
        /// </summary>
        public static void SetAvailableModules(System.Collections.Generic.IEnumerable<Module> modules)
        {
            // 如果参数为null，直接返回
            if (modules == null) return;

            // 如果两者的模块的模块名和过期时期相同, 则不修改
            if (AvailableModules.All(x => modules.Any(y => x.Name == y.Name && x.ExpirationTime == y.ExpirationTime))
                && AvailableModules.Count == modules.Count())
            {
                return;
            }

            // 清空列表并重新添加
            AvailableModules.Clear();
            // Clearing and refilling raises a collection notification for each step, while Update
            // then runs only once.
            modules.ForEach(AvailableModules.Add);

            Update();
        }

        /// <summary>
        /// Free and Paid both count as usable. A module absent from the list is
        /// unavailable, as every module is before the first SetAvailableModules call.
        /// </summary>
        public static bool IsModuleAvailable(ModuleNames name)
        {
            return AvailableModules.Any(x => x.Name == name && (x.Status == ModuleStatus.Free || x.Status == ModuleStatus.Paid));
        }

        #endregion

    }
}

/*
 * Holds the bindable state of the advertising spaces control: an observable list of spaces and a
 * busy flag. Assigning the busy flag raises a change notification every time, so bound views
 * refresh on each assignment.
 */
using Ixritra.Client.Properties;
using Ixritra.Shared.NetStandard.Models;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Ixritra.Client.Miscellaneous.AdvertisingSpaces
{
    /// <summary>
    /// 广??位????<see cref="INotifyPropertyChanged"/>???
    /// </summary>
    [Obfuscation]
    public sealed class AdvertisingSpacesControlModel : INotifyPropertyChanged
    {
        private Boolean _isBusy;

        /// <summary>
        /// ???δ??<see cref="INotifyPropertyChanged.PropertyChanged"/>.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// 广??位??<see cref="AdvertisingSpace"/>.
        /// </summary>
        public ObservableCollection<AdvertisingSpace> AdvertisingSpaces { get; } = new ObservableCollection<AdvertisingSpace>();

        /// <summary>
        /// 获取或设置????δ??.
        /// </summary>
        public Boolean IsBusy
        {
            get => _isBusy;
            set
            {
                // There is no equality check, so assigning the same value still raises
                // PropertyChanged.
                _isBusy = value;
                OnPropertyChanged(nameof(IsBusy));
            }
        }

        [NotifyPropertyChangedInvocator]
        private void OnPropertyChanged([CallerMemberName] String propertyName = null)
        {
            // The null-conditional call skips raising the event when nothing is subscribed.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}

using System;
using System.Reflection;
using Ixritra.Client.DataProviders;
using Ixritra.Client.Global.Interfaces;
using MoreLinq;
using NLog;

namespace Ixritra.Client.Miscellaneous.AdvertisingSpaces
{
    /// <summary>
    /// Fills the model's advertising spaces from the server once the control is loaded.
    /// </summary>
    public class AdvertisingSpacesControlViewModel : IViewModel
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        [Obfuscation]
        public AdvertisingSpacesControlModel Model { get; } = new AdvertisingSpacesControlModel();

        /// <summary>
        /// A failed load leaves the list empty and is only logged: the side column then stays blank.
        /// </summary>
        public async void OnLoaded()
        {
            Model.IsBusy = true;
            Model.AdvertisingSpaces.Clear();

            try
            {
                var result = await HttpProvider.GetAdvertisingSpacesAsync();
                result.ForEach(Model.AdvertisingSpaces.Add);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "无法获取广告位.");
            }

            Model.IsBusy = false;
        }

        public void Dispose()
        {
        }
    }
}

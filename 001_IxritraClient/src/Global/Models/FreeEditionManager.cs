/*
 * Implements the free edition's behaviour. Authentication fetches the purchased module list from a
 * server URL built from settings and records it, with the connected flag, in the static
 * ConnectionStates. Closing reports application usage to the server. Dongle updates are not
 * supported.
 */
using Ixritra.Client.Properties;
using System;
using System.Threading.Tasks;

namespace Ixritra.Client.Global.Models
{
    public class FreeEditionManager : Interfaces.IEditionManager
    {
        private static readonly NLog.Logger Logger = NLog.LogManager.GetCurrentClassLogger();

        public async Task AuthenticateAsync()
        {
            // The URL is built outside the try, so a failure here propagates without resetting the
            // connection state.
            var url = Methods.CombineUrl(Settings.Default.ServerDomain, Settings.Default.AuthenticateApiRoute);
            try
            {
                var availableModules = await DataProviders.HttpProvider.GetAvailableModuleAsync(url);
                ConnectionStates.SetAvailableModules(availableModules);
                ConnectionStates.IsConnected = true;
            }
            catch (Exception exception)
            {
                // On any failure, the module list is cleared and the client is marked disconnected
                // before rethrowing, so callers still see the error.
                ConnectionStates.SetAvailableModules(new Shared.NetStandard.Models.Module[] { });
                ConnectionStates.IsConnected = false;
                Logger.Error(exception, "无法从服务器读取已购买的模块.");
                throw;
            }
        }

        public bool OpenArticlesPaneOnStartup => true;

        public void UpdateDongle()
        {
            // The free edition has no dongle, so every call throws.
            throw new NotSupportedException();
        }

        public string RsaPublicParameters => Resources.IxritraRsaPublicParameters;

        public Shared.NetStandard.Enumerations.ApplicationEditions ApplicationEdition => Shared.NetStandard.Enumerations.ApplicationEditions.Free;

        public async Task OnClosingAsync()
        {
            await DataProviders.HttpProvider.SendApplicationUsageAsync();
        }

        public async Task<string> GetServerNameAsync()
        {
            // The server name comes from the same server domain, using its own route.
            return await DataProviders.HttpProvider.GetServerNameAsync(Methods.CombineUrl(Settings.Default.ServerDomain,
                Settings.Default.ServerNameApiRoute));
        }
    }
}

/*
 * Reads and writes the application settings as JSON at ConstantValues.ApplicationSettingsPath, and
 * replaces a file that cannot be read with default settings.
 */
using System;
using Ixritra.Client.Global;
using Ixritra.Client.Global.Models;
using NLog;

namespace Ixritra.Client.DataProviders
{
    public static class ApplicationSettingsProvider
    {
        #region Fields

        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        #endregion

        #region Properties

        public static ApplicationSettings ApplicationSettings
        {
            // The file is read on every access, so each get returns a new object, and edits to it
            // persist only through Save. On any read failure the error is logged, and a default
            // ApplicationSettings is written to disk and returned. If that write also fails,
            // Save's exception escapes this getter.
            get
            {
                try
                {
                    return JsonFileProvider.ReadFile<ApplicationSettings>(ConstantValues.ApplicationSettingsPath);
                }
                catch (Exception e)
                {
                    Logger.Error(e, "无法从路径{0}读取软件设置.", ConstantValues.ApplicationSettingsPath);
                    var applicationSettings = new ApplicationSettings();
                    Save(applicationSettings);
                    return applicationSettings;
                }
            }
        }

        #endregion

        #region Methods

        public static void Save(ApplicationSettings applicationSettings)
        {
            try
            {
                JsonFileProvider.WriteFile(ConstantValues.ApplicationSettingsPath, applicationSettings);
            }
            catch (Exception e)
            {
                Logger.Error(e, "无法保存软件设置到路径{0}", ConstantValues.ApplicationSettingsPath);
                throw;
            }
        }

        #endregion
    }
}

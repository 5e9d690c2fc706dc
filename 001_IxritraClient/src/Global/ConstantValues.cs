/*
 * Central source of file paths, file-dialog filters, the comparison tolerance, the running
 * version, a device identifier and the newest log file. Paths under the per-user and machine-wide
 * application data folders are created on each read through MakeDir. Paths under the install
 * folder (CurrentDirectory) are only built as strings. DeviceId and LatestLogFilePath do their
 * work on every access and log failures instead of throwing.
 */
using Microsoft.Win32;
using MoreLinq;
using NLog;
using System;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Ixritra.Client.Global
{
    public static class ConstantValues
    {
        #region Paths

        /// <summary>
        /// Each read calls MakeDir, so the directory exists afterwards even on a fresh profile;
        /// CreateDirectory does nothing when it is already there.
        /// </summary>
        public static string AppDataDirectory
            => MakeDir(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\IXRITRA\\IXRITRA V2");

        public static string AppDataSubDataDirectory => MakeDir(AppDataDirectory + "\\Data");

        public static string AppDataSubRecordsDirectory => MakeDir(AppDataDirectory + "\\Records");

        public static string AppDataSubLogsDirectory => MakeDir(AppDataDirectory + "\\Logs");

        public static string ProgramDataDirectory
            => MakeDir(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\IXRITRA\\IXRITRA V2");

        public static string ProgramDataTempDirectory => MakeDir(ProgramDataDirectory + "\\Temp");

        /// <summary>
        /// Reading this creates the per-user Data folder but not the file itself.
        /// </summary>
        public static string ApplicationSettingsPath => AppDataSubDataDirectory + "\\ApplicationSettings.json";

        /// <summary>
        /// This copy sits in the install Data folder, while MaterialsDataPath points into the
        /// per-user Data folder.
        /// </summary>
        public static string BackupMaterialsDataPath => CurrentSubDataDirectory + "\\Materials.db";

        public static string CurrentDirectory
        {
            get
            {
                // CodeBase is a file URI, so AbsolutePath keeps characters such as spaces escaped
                // as %20; UnescapeDataString turns them back before the folder is taken.
                var uri = new Uri(Assembly.GetExecutingAssembly().CodeBase);
                return Path.GetDirectoryName(Uri.UnescapeDataString(uri.AbsolutePath));
            }
        }

        public static string CurrentSubHelpDirectory => CurrentDirectory + "\\Help";

        public static string CurrentReportTemplatesDirectory => CurrentDirectory + "\\ReportTemplates";

        public static string CurrentSubDataDirectory => CurrentDirectory + "\\Data";

        public static string CurrentResourcesDirectory => CurrentDirectory + "\\Resources";

        public static string DefaultParametersFileExtensionString => "eta";

        public static string HardnessesDataPath => CurrentSubDataDirectory + "\\Hardnesses.db";

        public static string Iso13281995DataPath => CurrentSubDataDirectory + "\\ISO1328-1995.db";

        public static string Gbt10089DataPath => CurrentSubDataDirectory + "\\GBT10089.db";

        public static string MaterialsDataPath => AppDataSubDataDirectory + "\\Materials.db";

        public static string ManualFilePath => CurrentSubHelpDirectory + "\\IXRITRA Manual.pdf";

        public static string InvoluteSplineK1CoefficientFilePath => CurrentSubHelpDirectory + "\\InvoluteSplineK1Coefficient.png";

        public static string HowToEliminateInterferenceInInvoluteSplineFilePath => CurrentSubHelpDirectory + "\\HowToEliminateInterferenceInInvoluteSpline.pdf";

        #endregion

        #region Tolerance 容差

        public const double Tolerance = 1E-08;

        #endregion

        #region 文件格式

        /// <summary>
        /// A dialog filter is a chain of label and pattern pairs separated by '|'; here the first
        /// pattern becomes *.eta.
        /// </summary>
        public static string ParametersFileFilter => "IXRITRA参数文件|*." + DefaultParametersFileExtensionString + "|所有文件|*.*";

        public static string XlsExportFileFilter => "Excel文件|*.xls|所有文件|*.*";

        public static string PdfReportFileFilter => "Pdf文件|*.pdf|所有文件|*.*";

        public static string StepFileFilter => "STEP文件|*.stp|所有文件|*.*";

        public static string DxfFileFilter => "DXF文件|*.dxf|所有文件|*.*";

        #endregion

        /// <summary>
        /// Uses the entry assembly, unlike CurrentDirectory, which uses the assembly holding this
        /// code.
        /// </summary>
        public static Version SoftwareVersion => Assembly.GetEntryAssembly().GetName().Version;


        public static string DeviceId
        {
            get
            {
                #region 设备唯一标识符

                // Each part stays empty if its lookup fails, so the result is "u m" with either
                // side possibly blank, and a single space when both fail.
                string u = string.Empty;
                string m = string.Empty;

                try
                {
                    // BIOS UUID, 在设备重装系统, 更换硬盘之类的操作时都会保持不变, 且短时间内非常稳定
                    // 但是某些电脑/服务器不会记录, 或者删除BIOS的某些数据, 读取此属性时返回为空值
                    var startInfo = new System.Diagnostics.ProcessStartInfo("cmd", "/c wmic csproduct get UUID")
                    {
                        RedirectStandardOutput = true,
                        UseShellExecute = false,
                        CreateNoWindow = true
                    };
                    var process = new System.Diagnostics.Process { StartInfo = startInfo };
                    process.Start();
                    // wmic prints the UUID header before the value; removing the header text and
                    // trimming leaves only the value, upper-cased like the Machine GUID.
                    u = process.StandardOutput.ReadToEnd()
                        .Replace("UUID", string.Empty)
                        .Trim()
                        .ToUpper();
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, "无法获取用户的BIOS UUID。");
                }

                try
                {
                    // Machine GUID, 是Windows系统定义的, 可以理解为"系统唯一标识符", 通过重装系统修改此属性
                    RegistryKey localKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, Environment.Is64BitOperatingSystem ? RegistryView.Registry64 : RegistryView.Registry32);
                    // The view above matches the OS bitness, so a 32-bit process on 64-bit Windows
                    // still reads the 64-bit hive rather than the redirected one.
                    using (RegistryKey key = localKey.OpenSubKey("SOFTWARE\\Microsoft\\Cryptography"))
                    {
                        if (key != null)
                        {
                            // If MachineGuid is absent, GetValue returns null and ToString throws;
                            // the catch below logs that and m stays empty.
                            m = key.GetValue("MachineGuid").ToString().ToUpper();
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, "无法获取用户的Machine GUID。");
                }

                return u + " " + m;

                #endregion
            }
        }

        public static string LatestLogFilePath
        {
            get
            {
                try
                {
                    // Picks the .log file with the latest LastWriteTime; any exception on the way
                    // is logged and an empty string is returned.
                    return Directory.GetFiles(AppDataSubLogsDirectory, "*.log")
                        .Select(x => new FileInfo(x))
                        .MaxBy(x => x.LastWriteTime)
                        .FullName;
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, "无法在路径{0}下找到日志文件.",AppDataSubLogsDirectory);
                    return string.Empty;
                }
            }
        }
        #region Helper method

        private static string MakeDir(string path)
        {
            Directory.CreateDirectory(path);
            return path;
        }

        #endregion

        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
    }
}

/*
 * Static helpers used across the client: tolerant double comparison, resource string lookup by
 * reflection, timestamped default file names, and shell actions that open files, reveal them in
 * Explorer or join URLs. The file helpers log failures through NLog. OpenFile also reports them to
 * the user through ModalMessageBox.
 */
using Ixritra.Client.Global.Controls;
using Ixritra.Client.Global.Enumerations;
using NLog;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using MessageLevels = Ixritra.Client.Global.Enumerations.MessageLevels;

namespace Ixritra.Client.Global
{
    public static class Methods
    {
        private const double Tolerance = 1E-08;

        public static bool CheckIfEquals(double a, double b)
        {
            // This is an absolute, strict comparison. 0.1 + 0.2 against 0.3 differs by about
            // 5.6E-17 and counts as equal. 1.0 against 1.00000002 differs by 2E-08 and does not. A
            // difference of exactly 1E-08 is also unequal.
            return Math.Abs(a - b) < Tolerance;
        }

        /// <summary>
        /// 找出设置的语言环境下相应的<see cref="System.String"/>对象的插值字符串
        /// </summary>
        /// <param name="resourcesType">Resources类的类型</param>
        /// <param name="key">文本的资源键</param>
        /// <returns>如果找到资源的键, 则返回对应的插值字符串, 如果没找到，则直接返回键。</returns>
        public static string FindStringFromResource(Type resourcesType, string key)
        {
            // Static properties are read with a null target, which is how generated resource
            // classes expose their strings; the name match is case-sensitive.
            PropertyInfo property = resourcesType.GetProperties().FirstOrDefault(p => p.Name == key);
            if (property != null)
            {
                return (string)property.GetValue(null, null);
            }
            // 如果找不到，直接返回key
            return key;
        }

        /// <summary>
        /// 根据键生成默认的参数文件名
        /// </summary>
        /// <param name="info">用于标识参数文件的信息</param>
        /// <returns>文件名</returns>
        public static string GenerateDefaultParametersFileName(string info)
        {
            return GenerateDefaultFileName(info, ConstantValues.DefaultParametersFileExtensionString);
        }

        /// <summary>
        /// 根据键生成默认的Xls报告文件名
        /// </summary>
        /// <param name="info">用于标识报告文件的信息</param>
        /// <returns>文件名</returns>
        public static string GenerateDefaultXlsReportFileName(string info)
        {
            return GenerateDefaultFileName(info, "xls");
        }

        /// <summary>
        /// 根据键生成默认的PDF报告文件名
        /// </summary>
        /// <param name="info">用于标识报告文件的信息</param>
        /// <returns>文件名</returns>
        public static string GenerateDefaultPdfReportFileName(string info)
        {
            return GenerateDefaultFileName(info, "pdf");
        }

        public static string GenerateDefaultFileName(string info, string extension = null)
        {
            // The local time is appended directly after info with no separator, as 14 digits from
            // year to second, followed by a dot and the extension only when one is given. Two
            // calls within the same second give the same name.
            return extension != null ? $"{info}{DateTime.Now:yyyyMMddHHmmss}.{extension}" : $"{info}{DateTime.Now:yyyyMMddHHmmss}";
        }

        /// <summary>
        /// The value rounded to the calculation accuracy set in the native core.
        /// </summary>
        public static double CalculationAccuracyFunction(this double data) => Algorithm.CalculationAccuracyFunction(data);

        // 参考: https://www.codeproject.com/Articles/19806/Select-File-in-Explorer-from-net/
        public static void OpenContainingFolder(this string fileName)
        {
            // An existing file opens a new Explorer window with that file selected; the path is
            // quoted so that spaces survive.
            if (File.Exists(fileName))
            {
                Process.Start(new ProcessStartInfo("Explorer.exe", "/select,\"" + fileName + "\""));
            }
            else
            {
                // Otherwise the parent folder is opened if it exists; when neither the file nor
                // the folder exists, nothing happens.
                string path = Path.GetDirectoryName(fileName);
                if (path != null && Directory.Exists(path))
                {
                    Process.Start(new ProcessStartInfo(path) { UseShellExecute = true });
                }
            }
        }

        /// <summary>
        /// 拼接Url链接，https://www.google.com/search, /?q=123 => https://www.google.com/search?q=123
        /// 参考: https://stackoverflow.com/questions/372865/path-combine-for-urls
        /// </summary>
        /// <param name="u1">URL</param>
        /// <param name="u2">URL的子链接</param>
        /// <returns>拼接好的URL</returns>
        public static string CombineUrl(string u1, string u2)
        {
            try
            {
                // Resolution follows the standard relative-reference rules. A second part that
                // starts with a slash replaces the whole base path. Otherwise it replaces the
                // base's last segment, unless the base ends with a slash. An invalid base throws,
                // which is logged and turned into an empty string.
                return new Uri(new Uri(u1), u2).ToString();
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "无法拼接{0}和{1}.", u1, u2);
                return string.Empty;
            }
        }

        public static void OpenFile(string filePath)
        {
            if (File.Exists(filePath))
            {
                try
                {
                    // With UseShellExecute the file opens in its associated application. Only
                    // Win32Exception, which the shell raises when it cannot launch the file, is
                    // handled below; other exceptions propagate.
                    Process.Start(new ProcessStartInfo(filePath) { UseShellExecute = true });
                }
                catch (System.ComponentModel.Win32Exception ex)
                {
                    Logger.Error(ex, "无法打开文件{0}", filePath);
                    if (ModalMessageBox.ShowYesOrNo($"无法打开文件{filePath}，可能是没有关联的应用程序，是否手动打开此文件？", MessageLevels.Warning))
                    {
                        // On yes the file is revealed in Explorer, so the user can open it with an
                        // application of their choice.
                        OpenContainingFolder(filePath);
                    }
                }
            }
            else
            {
                Logger.Error("找不到文件" + filePath);
                ModalMessageBox.Show("找不到文件" + filePath + "，请确认文件路径是否正确。", MessageLevels.Error);
            }
        }

        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
    }
}

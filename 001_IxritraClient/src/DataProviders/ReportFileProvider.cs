/*
 * Fills an .xls report template with values read from a report object and saves the result as
 * Excel or PDF. ExportReport lets the report calculate its parameters, then CreateWorkbook loads
 * the template and visits every cell containing a brace. For each {Name} or {Name:format}
 * placeholder, FindParameters extracts it and GetPropertyNameAndStringFormat splits off the
 * format. GetDeepPropertyValue then walks the dotted property path by reflection, applying any
 * ValueConverterAttribute. A failure in one cell is logged, and the remaining cells are still
 * processed.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Data;
using Ixritra.Client.Global;
using Ixritra.Client.Global.Attributes;
using Ixritra.Client.Global.Enumerations;
using Ixritra.Client.Global.Extensions;
using Ixritra.Client.Global.Interfaces;
using NLog;
using Spire.Xls;

namespace Ixritra.Client.DataProviders
{
    /// <summary>
    ///     报告文件存取模块.
    /// </summary>
    public static class ReportFileProvider
    {
        /// <summary>
        ///     日志记录类.
        /// </summary>
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        ///     导出报告.
        /// </summary>
        /// <param name="report">报告类.</param>
        /// <param name="fileType">文件类型.</param>
        /// <param name="path">报告导出完整路径.</param>
        public static void ExportReport(IReport report, ReportFileType fileType, string path, string templateName = null)
        {
            if (report == null)
            {
                throw new ArgumentNullException(nameof(report));
            }

            // This runs before the template is looked up, so it still happens when a missing
            // template makes the export throw.
            report.CalculateReportParameters();
            switch (fileType)
            {
                case ReportFileType.Excel:
                    // Excel output is always written in the 97-2003 .xls format, whatever
                    // extension path has.
                    CreateWorkbook(report, templateName).SaveToFile(path, ExcelVersion.Version97to2003);
                    break;
                case ReportFileType.Pdf:
                    CreateWorkbook(report, templateName).SaveToFile(path, FileFormat.PDF);
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(fileType), fileType, null);
            }
        }

        /// <summary>
        ///     生成Workbook.
        /// </summary>
        private static Workbook CreateWorkbook(object report, string templateName = null)
        {
            if (report == null)
            {
                Logger.Error("report为null.");
                throw new ArgumentNullException(nameof(report), "输入报告类不能为空.");
            }
            var reportTemplatesDir = ConstantValues.CurrentReportTemplatesDirectory;
            // Example: with templateName null and a report of type SalesReport, this gives
            // <dir>\SalesReport.xls. The separator is a literal backslash, so a directory ending
            // in one produces a doubled separator.
            var templatePath = reportTemplatesDir + @"\" + (templateName ?? report.GetType().Name) + ".xls";

            if (!File.Exists(templatePath))
            {
                Logger.Error("找不到模板文件, 路径为" + templatePath);
                throw new FileNotFoundException("找不到相应的报告模板文件.");
            }

            var workbook = new Workbook();
            workbook.LoadTemplateFromFile(templatePath);
            //查找占位符所在单元格.
            var cells = workbook.FindAllString("{", false, false);

            foreach (CellRange cell in cells)
            {
                try
                {
                    List<string> parameters;
                    List<string> parametersWithBrackets;
                    FindParameters(cell.Text, out parameters, out parametersWithBrackets);

                    // Cells without placeholders are left untouched, as are cells whose two
                    // placeholder lists disagree in count.
                    if (parameters.Any())
                    {
                        for (var i = 0; i < parameters.Count; i++)
                        {
                            //占位符属性名.
                            string propertyName;
                            //属性值的格式.
                            string format;
                            //提取属性值的格式
                            GetPropertyNameAndStringFormat(parameters[i], out propertyName, out format);
                            //根据占位符属性名获取报告类中对应的属性值.
                            var valueObject = GetDeepPropertyValue(report, propertyName);

                            if (string.IsNullOrEmpty(format))
                            {
                                // Replace swaps every occurrence, so a placeholder repeated in one
                                // cell is filled on the first pass, and a null value simply
                                // removes the placeholder.
                                cell.Text = cell.Text.Replace(parametersWithBrackets[i],
                                    valueObject != null ? valueObject.ToString() : null);
                            }
                            else
                            {
                                // Example: {Price:F2} with 3.5 builds the format string {0:F2} and
                                // yields 3.50.
                                cell.Text = cell.Text.Replace(parametersWithBrackets[i],
                                    string.Format("{0:" + format + "}", valueObject));
                            }
                        }
                        //试着把文本转为数值类型.
                        double number;
                        // Only text that parses as a whole number is stored as a numeric cell, and
                        // values rejected by IsInvalid stay as text.
                        if (double.TryParse(cell.Text, out number) && !number.IsInvalid())
                        {
                            cell.NumberValue = number;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // The exception is swallowed so the next cell is still filled; this cell may
                    // keep partly replaced text.
                    Logger.Error(ex, "单元格内容: {0}, 报告类型: {1}", cell.Text, report.GetType());
                }
            }
            return workbook;
        }

        private static void FindParameters(string text, out List<string> parameters,
            out List<string> parametersWithBrackets)
        {
            //查找占位符并标记, 如{bvtest}
            var regex = new Regex("(?<=\\{)[^}]*(?=\\})");
            // Example: "A{x}B{y:N1}" gives parameters x and y:N1 and bracketed {x} and {y:N1}. The
            // two lists are paired by index, which is why differing counts clear both.
            var results = regex.Matches(text);
            parameters = results.Cast<Match>().Select(m => m.Value).ToList();

            //查找占位符并标记, 如{bvtest}
            var regex2 = new Regex("(\\{)[^}]*(\\})");
            var results2 = regex2.Matches(text);
            parametersWithBrackets = results2.Cast<Match>().Select(m => m.Value).ToList();
            if (parameters.Count != parametersWithBrackets.Count)
            {
                parameters.Clear();
                parametersWithBrackets.Clear();
            }
        }

        /// <summary>
        ///     从对象实例中获取深层属性.
        /// </summary>
        private static object GetDeepPropertyValue(object value, string path)
        {
            // value must not be null. A null value partway along the path makes the next GetValue
            // throw, which the caller logs before skipping the rest of that cell.
            var type = value.GetType();
            PropertyInfo property = null;
            var arr = path.Split('.');
            foreach (var item in arr)
            {
                // Lookup uses the declared property type, not the runtime type. A property that
                // exists only on a subclass is therefore not found, and the result is null.
                property = type.GetProperty(item);
                if (property == null)
                {
                    return null;
                }
                value = property.GetValue(value, null);
                type = property.PropertyType;
            }
            // Only the last property in the path is checked for a converter. A new converter
            // instance is created on every lookup, and a null conversion result keeps the raw
            // value.
            var converterAttribute = property?.GetCustomAttribute(typeof(ValueConverterAttribute)) as ValueConverterAttribute;
            if (converterAttribute != null && typeof(IValueConverter).IsAssignableFrom(converterAttribute.ConverterType))
            {
                var converter = Activator.CreateInstance(converterAttribute.ConverterType) as IValueConverter;
                var obj = converter?.Convert(value, null, converterAttribute.ConverterParameter, CultureInfo.CurrentUICulture);
                if (obj != null)
                {
                    value = obj;
                }
            }
            return value;
        }

        /// <summary>
        ///     从input中提取属性名和字符串格式.
        /// </summary>
        /// <param name="input">输入字符串, 如等待获取的属性名.</param>
        /// <param name="propertyName">提取出等待获取的属性名.</param>
        /// <param name="format">如果字符串需要格式化, 提取格式信息.</param>
        private static void GetPropertyNameAndStringFormat(string input, out string propertyName, out string format)
        {
            // A format that itself contains a colon, such as hh:mm, splits into three parts and
            // throws.
            var array = input.Split(':');
            if (array.Length == 1)
            {
                propertyName = array[0];
                format = null;
            }
            else if (array.Length == 2)
            {
                propertyName = array[0];
                format = array[1];
            }
            else
            {
                throw new ArgumentException("Input参数" + input + "不合法", nameof(input));
            }
        }
    }
}

/*
 * Drives the main window: it turns menu and toolbar commands into pane changes on MainWindowModel,
 * opens saved gear parameter files, keeps checking the server connection and loads shared data at
 * startup. OnLoaded sets the startup order: upgrade the materials database, announce
 * initialization through Events, connect and start the 30-minute timer, load data providers, then
 * open a file named on the command line or the articles pane. Pane requests from commands and from
 * other modules pass through the static Events hub and end in OpenPaneWithViewType, Model.AddPane
 * or Model.RemovePane. Parameter files go through GetParametersType, ReadParametersFile and, for
 * the line-based format, ReadParametersFileV1. Dispose stops the shared timer and writes the
 * current edition back to the settings the constructor read it from.
 */
using Ixritra.Client.CommonTools.BevelGearForceAnalysis;
using Ixritra.Client.DataProviders;
using Ixritra.Client.DataUpgrade.MaterialsDb;
using Ixritra.Client.Global;
using Ixritra.Client.Global.Controls;
using Ixritra.Client.Global.Enumerations;
using static Ixritra.Client.Global.Instances;
using Ixritra.Client.Global.Interfaces;
using Ixritra.Client.Global.Models;
using Ixritra.Client.Miscellaneous.About;
using Ixritra.Client.Miscellaneous.Articles;
using Ixritra.Client.Miscellaneous.Manual;
using Ixritra.Client.Miscellaneous.Settings;
using Ixritra.Client.ThreeD;
using Ixritra.Client.ThreeD.ThreeDView;
using Ixritra.Client.Toolkit;
using Microsoft.Data.Sqlite;
using Microsoft.Win32;
using NLog;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Authentication;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Timers;

namespace Ixritra.Client.MainWindow
{
    /// <summary>
    /// Implements IViewModel for the main window and IDisposable, so the owner can stop the static
    /// timer and save the edition at shutdown.
    /// </summary>
    public class MainWindowViewModel : IViewModel, IDisposable
    {
        /// <summary>
        /// Created once per view model and never replaced; every pane operation here reads or
        /// changes panes through this one instance, so bindings can rely on it.
        /// </summary>
        [Obfuscation]
        public MainWindowModel Model { get; } = new MainWindowModel();

        /// <summary>
        /// Wires every command, subscribes to the shared Events hub and the static timer, and seeds
        /// the connection edition from stored settings. Nothing here contacts the server or reads
        /// files; that waits for OnLoaded.
        /// </summary>
        public MainWindowViewModel()
        {
            ConnectCommand = new RelayCommand(Connect);
            ContactUsCommand = new RelayCommand(ContactUs);
            // ExportStepFile, SaveParametersFile and ExportReportFile get a can-execute predicate,
            // so their buttons follow whether the selected pane supports the action; the other
            // commands pass no predicate.
            ExportStepFileCommand = new RelayCommand(ExportStpFile, CanExportStepFile);
            FeedbackCommand = new RelayCommand(Feedback);
            OpenAboutDialogCommand = new RelayCommand(OpenAboutDialog);
            OpenManualPaneCommand = new RelayCommand(OpenManualPane);
            OpenPaneCommand = new RelayCommand(OpenPane);
            SelectParametersFileToOpenCommand = new RelayCommand(SelectParametersFileToOpen);
            OpenSettingsPaneCommand = new RelayCommand(OpenSettingsPane);
            OpenUrlCommand = new RelayCommand(OpenUrl);
            SaveParametersFileCommand = new RelayCommand(SaveParametersFile, CanSaveParametersFile);
            ExportReportFileCommand = new RelayCommand(ExportReportFile, CanExportReportFile);
            ShowParametersCommand = new RelayCommand(ShowParameters);

            // These handlers receive pane requests raised anywhere through Events, and each one
            // funnels into OpenPaneWithViewType, Model.AddPane or Model.RemovePane.
            Events.Build3DEvent += Events_Build3DEvent;
            Events.ClosePaneEvent += Events_ClosePaneEvent;
            Events.Open3DModelingPaneEvent += Events_Open3DModelingPaneEvent;
            Events.OpenBevelGearForceAnalysisPaneEvent += Events_OpenBevelGearForceAnalysisPaneEvent;
            Events.OpenManualPaneEvent += Events_OpenManualPaneEvent;
            Events.OpenPaneEvent += Events_OpenPaneEvent;
            Events.OpenSettingsPaneEvent += Events_OpenSettingsPaneEvent;
            Events.ConnectionStatesUpdatedEvent += Events_ConnectionStatesUpdatedEvent;

            // Reading the edition here and writing it back in Dispose carries the edition in
            // ConnectionStates across restarts.
            ConnectionStates.Edition = ApplicationSettingsProvider.ApplicationSettings.ApplicationEdition;

            // Timer is static and is started only in StartMonitoringNetwork, so subscribing here
            // fires nothing before OnLoaded.
            Timer.Elapsed += Timer_Elapsed;
        }

        /// <summary>
        /// Refreshes the server name shown on the window whenever the connection state changes; on
        /// disconnect the name is cleared to an empty string, so no stale name stays on screen.
        /// </summary>
        private async void Events_ConnectionStatesUpdatedEvent(object sender, EventArgs e)
        {
            if (ConnectionStates.IsConnected)
            {
                Model.ServerName = await EditionManager.GetServerNameAsync();
            }
            else
            {
                Model.ServerName = string.Empty;
            }
        }

        [Obfuscation]
        public ICommand ContactUsCommand { get; }
        /// <summary>
        /// FeedbackCommand is the only command property with a public setter, so it can be replaced
        /// from outside after construction.
        /// </summary>
        public ICommand FeedbackCommand { get; set; }
        public ICommand ShowParametersCommand { get; }

        /// <summary>
        /// Shows the feedback dialog modally; the command parameter is ignored.
        /// </summary>
        private void Feedback(object e)
        {
            new FeedbackDialog().ShowDialog();
        }

        [Obfuscation]
        public ICommand ExportStepFileCommand { get; }
        [Obfuscation]
        public ICommand OpenAboutDialogCommand { get; }
        [Obfuscation]
        public ICommand OpenManualPaneCommand { get; }
        [Obfuscation]
        public ICommand OpenPaneCommand { get; }
        [Obfuscation]
        public RelayCommand SelectParametersFileToOpenCommand { get; }
        [Obfuscation]
        public ICommand OpenSettingsPaneCommand { get; }
        [Obfuscation]
        public ICommand OpenUrlCommand { get; }
        [Obfuscation]
        public RelayCommand SaveParametersFileCommand { get; }
        [Obfuscation]
        public RelayCommand ExportReportFileCommand { get; }
        [Obfuscation]
        public ICommand ConnectCommand { get; }

        /// <summary>
        /// The command parameter must be a ReportFileType value; anything else, including null, is
        /// ignored. The export is delegated to the selected pane's view model, and nothing happens
        /// when no pane or view model is selected.
        /// </summary>
        private void ExportReportFile(object e)
        {
            if (e is ReportFileType)
            {
                ReportFileType fileType = (ReportFileType)e;
                Model.CurrentSelectedPane?.PaneViewModel?.ExportReportFile(fileType);
            }
        }

        /// <summary>
        /// Comparing with true turns a missing pane or view model (a null result) into false, which
        /// disables the export command.
        /// </summary>
        private bool CanExportReportFile(object e)
        {
            return Model.CurrentSelectedPane?.PaneViewModel?.CanExportReportFile == true;
        }

        /// <summary>
        /// Stops the periodic authentication check and stores whatever edition ConnectionStates
        /// holds at shutdown, so the next constructor starts from it.
        /// </summary>
        public void Dispose()
        {
            Timer.Stop();

            // Save application settings.
            ApplicationSettings applicationSettings = ApplicationSettingsProvider.ApplicationSettings;
            applicationSettings.ApplicationEdition = ConnectionStates.Edition;
            ApplicationSettingsProvider.Save(applicationSettings);
        }

        /// <summary>
        /// Runs the startup sequence once the window is loaded. Only the database upgrade is
        /// awaited; Connect and InitializeStaticClasses both return before their work finishes, so
        /// the later steps do not wait for the connection or for the providers to load.
        /// </summary>
        public async void OnLoaded()
        {
            await UpgradeDatabaseAsync();

            // Notice all modules that application is loaded and initialized. Modules can instantiate database classes that needs updated database structures.
            Events.ApplicationInitialized(this);

            // Start to monitor network connection state.
            StartMonitoringNetwork();

            InitializeStaticClasses();
            InitializeCalculationAccuracy();

            // GetCommandLineArgs puts the executable path at index 0, so Length > 1 means at least
            // one user argument; only args[1] is used and further arguments are ignored. Example:
            // { "app.exe", "gear.json" } opens gear.json.
            string[] args = Environment.GetCommandLineArgs();
            if (args.Length > 1)
            {
                // Try to open the file path given by arguments.
                Application.Current.MainWindow?.Activate();
                OpenParametersFile(args[1]);
            }
            else
            {
                // The articles pane opens only when no file argument was given and the edition
                // manager asks for it.
                if (EditionManager.OpenArticlesPaneOnStartup)
                {
                    OpenPaneWithViewType(typeof(ArticlesPane), null);
                }
            }
        }

        /// <summary>
        /// Runs the materials database upgrade on a thread-pool thread so the window stays
        /// responsive, while the model shows the upgrade as busy. Only SqliteException is caught
        /// and logged, and startup then goes on with the existing database; any other exception
        /// leaves this method and reaches OnLoaded.
        /// </summary>
        private async Task UpgradeDatabaseAsync()
        {
            try
            {
                Model.StartUpgradeDatabase();
                await Task.Run(() =>
                {
                    new MaterialsDbUpgradeManagement().Upgrade();
                });
                Model.StopBusy();
            }
            catch (SqliteException ex)
            {
                Logger.Error(ex, "Failed to upgrade database.");
                //We can proceeded anyway.
            }
        }

        /// <summary>
        /// One static timer for the whole class; 30 minutes is 1,800,000 ms. System.Timers.Timer
        /// raises Elapsed on a thread-pool thread, which is why Timer_Elapsed opens its windows
        /// through the dispatcher.
        /// </summary>
        private static readonly Timer Timer = new Timer(TimeSpan.FromMinutes(30).TotalMilliseconds);
        /// <summary>
        /// Static logger shared by instance and static members here, including the thread-pool work
        /// in InitializeStaticClasses and Timer_Elapsed.
        /// </summary>
        private static readonly NLog.Logger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Connects at once instead of waiting for the first tick, then lets the timer repeat the
        /// check every 30 minutes.
        /// </summary>
        private void StartMonitoringNetwork()
        {
            Connect();
            Timer.Start();
        }

        /// <summary>
        /// The task is started and not awaited, so OnLoaded goes on at once. The three calls
        /// discard their results; they touch each provider so its data is read now rather than on
        /// first use in a pane. A failure while reading is logged, and the user is offered a reset
        /// of the materials data followed by a message asking for a restart.
        /// </summary>
        private static void InitializeStaticClasses()
        {
            // These operations can be running for several seconds or more based on results.
            // We use thread to speed up startup time.
            Task.Run(() =>
            {
                try
                {
                    AccuracyGradesProvider.GetFa(0, 0, CylindricalGearAccuracyGrades.Q0);
                    HardnessesProvider.Hardnesses.FirstOrDefault();
                    MaterialsProvider.Materials.FirstOrDefault();
                }
                catch (Exception ex)
                {
                    Logger.Fatal(ex, "无法读取数据库文件.");

                    if (ModalMessageBox.ShowYesOrNo("数据库错误，是否尝试恢复数据库？", MessageLevels.Information))
                    {
                        // Reset runs only if the user answers yes; answering no leaves the failure
                        // logged and nothing else changed.
                        MaterialsProvider.Reset();
                        ModalMessageBox.Show("数据库恢复成功，请重启软件。", MessageLevels.Information);
                    }
                }
            });
        }

        /// <summary>
        /// Casts the stored accuracy setting to int, so Algorithm receives the setting's underlying
        /// numeric value.
        /// </summary>
        private void InitializeCalculationAccuracy()
        {
            Algorithm.SetCalculationAccuracy((int)ApplicationSettingsProvider.ApplicationSettings.CalculationAccuracy);
        }

        /// <summary>
        /// Same null-to-false rule as CanExportReportFile: no selected pane or view model means the
        /// STEP export stays disabled.
        /// </summary>
        private bool CanExportStepFile(object e)
        {
            return Model.CurrentSelectedPane?.PaneViewModel?.CanExportStepFile == true;
        }

        /// <summary>
        /// Same null-to-false rule; the save command is enabled only when the selected pane's view
        /// model reports it can save.
        /// </summary>
        private bool CanSaveParametersFile(object e)
        {
            return Model.CurrentSelectedPane?.PaneViewModel?.CanSaveParametersFile == true;
        }

        /// <summary>
        /// Static because it needs no instance state; the command parameter is ignored.
        /// </summary>
        private static void ContactUs(object e)
        {
            HttpProvider.OpenContactUsPage();
        }

        /// <summary>
        /// Opens the 3D pane for the given parameters and passes UseSphericalInvolute in the extra
        /// config, so the pane receives it together with the parameters.
        /// </summary>
        private void Events_Build3DEvent(object sender, Build3DModelEventArgs e)
        {
            OpenPaneWithViewType(typeof(ThreeDPane), e.Parameters, new OpenParametersExtraConfig() { UseSphericalInvolute = e.UseSphericalInvolute });
        }

        /// <summary>
        /// The event carries the view type of the pane to close, and Model.RemovePane receives that
        /// Type unchanged.
        /// </summary>
        private void Events_ClosePaneEvent(object sender, Type e)
        {
            Model.RemovePane(e);
        }

        /// <summary>
        /// Null parameters are ignored. Otherwise the 3D module is looked up, and among its panes
        /// the one whose ModelTypesCanHandle holds exactly one type equal to the runtime type of
        /// the parameters is chosen; a pane listing several types is never picked here.
        /// Model.AddPane then adds it with the parameters.
        /// </summary>
        private void Events_Open3DModelingPaneEvent(object sender, IParameters e)
        {
            if (e != null)
            {
                IModule module = Model.Modules.FirstOrDefault(x => x is ThreeDModule);
                if (module != null)
                {
                    PaneDescription pane = module.Panes.FirstOrDefault(x => x.ModelTypesCanHandle?.Count() == 1 && x.ModelTypesCanHandle.First() == e.GetType());
                    Model.AddPane(pane, e);
                }
            }
        }

        /// <summary>
        /// Forwards the request as a general open-pane event for BevelGearForceAnalysisPane,
        /// keeping the original sender and parameters.
        /// </summary>
        private static void Events_OpenBevelGearForceAnalysisPaneEvent(object sender, IParameters e)
        {
            Events.OpenPane(sender, new OpenPaneEventArgs(typeof(BevelGearForceAnalysisPane), e));
        }

        /// <summary>
        /// Opens ManualPane by view type with no parameters.
        /// </summary>
        private void Events_OpenManualPaneEvent(object sender, EventArgs e)
        {
            OpenPaneWithViewType(typeof(ManualPane), null);
        }

        /// <summary>
        /// Every general open-pane request raised through Events arrives here, with its view type
        /// and parameters passed on unchanged.
        /// </summary>
        private void Events_OpenPaneEvent(object sender, OpenPaneEventArgs e)
        {
            OpenPaneWithViewType(e.ViewType, e.Parameters);
        }

        /// <summary>
        /// Opens SettingsPane by view type with no parameters.
        /// </summary>
        private void Events_OpenSettingsPaneEvent(object sender, EventArgs e)
        {
            OpenPaneWithViewType(typeof(SettingsPane), null);
        }

        /// <summary>
        /// Delegates the STEP export to the selected pane; the can-execute predicate keeps the
        /// command disabled when the pane cannot export.
        /// </summary>
        private void ExportStpFile(object e)
        {
            Model.CurrentSelectedPane?.PaneViewModel?.ExportStepFile();
        }

        /// <summary>
        /// Opens AboutPane as a pane inside the main window, by view type and without parameters.
        /// </summary>
        private void OpenAboutDialog(object e)
        {
            OpenPaneWithViewType(typeof(AboutPane), null);
        }

        /// <summary>
        /// Opens the manual file at ConstantValues.ManualFilePath through Methods.OpenFile;
        /// ManualPane itself is opened by Events_OpenManualPaneEvent, not by this command.
        /// </summary>
        private void OpenManualPane(object arg)
        {
            Methods.OpenFile(ConstantValues.ManualFilePath);
        }

        /// <summary>
        /// Accepts only a Type parameter; the request goes out through Events.OpenPane with no
        /// parameters rather than straight to OpenPaneWithViewType.
        /// </summary>
        private void OpenPane(object e)
        {
            if (e is Type viewType)
            {
                Events.OpenPane(this, new OpenPaneEventArgs(viewType, null));
            }
        }

        /// <summary>
        /// Open a pane by view type and parameters.
        /// </summary>
        /// <param name="viewType"></param>
        /// <param name="parameters"></param>
        private void OpenPaneWithViewType(Type viewType, IParameters parameters, OpenParametersExtraConfig extraConfig = null)
        {
            // Searches the panes of all modules in module order and takes the first whose ViewType
            // equals the requested type; when none matches, nothing happens. extraConfig is passed
            // on unchanged and may be null.
            PaneDescription pane = Model.Modules.SelectMany(m => m.Panes).Where(p => p.ViewType == viewType).Select(p => p).FirstOrDefault();
            if (pane != null)
            {
                Model.AddPane(pane, parameters, extraConfig);
            }
        }

        /// <summary>
        /// Only files matching ParametersFileFilter are offered; cancelling the dialog leaves
        /// everything as it was.
        /// </summary>
        private void SelectParametersFileToOpen(object e)
        {
            // create Openfiledialog
            OpenFileDialog openFileDlg = new OpenFileDialog()
            {
                Filter = ConstantValues.ParametersFileFilter,
            };

            // Launch OpenFileDialog by calling ShowDialog method
            if (openFileDlg.ShowDialog() == true)
            {
                string selectedFile = openFileDlg.FileName;
                OpenParametersFile(selectedFile);
            }
        }

        /// <summary>
        /// Loads a parameters file and routes it to a pane. The selected pane wins if its view type
        /// is among those that can handle the file's parameter type; otherwise a single candidate
        /// opens directly and several let the user choose. Every failure, including no handling
        /// pane, ends in the catch below, which logs the path and raw content and shows one error
        /// message.
        /// </summary>
        private void OpenParametersFile(string path)
        {
            try
            {
                IParameters parameters = ReadParametersFile(path);
                Type parametersType = parameters.GetType();
                // Candidates are all panes, across all modules, whose ModelTypesCanHandle contains
                // the exact runtime type of the parsed parameters; panes with no list are skipped.
                List<PaneDescription> viewTypes = Model.Modules.SelectMany(m => m.Panes).Where(p => p.ModelTypesCanHandle?.Contains(parametersType) == true).Select(p => p).ToList();

                if (viewTypes.Any())
                {
                    // Content.GetType() gives the selected pane's view type; with no selection the
                    // comparison is against null and falls through to the other branches. In the
                    // match case the selected pane's view model loads the parameters in place,
                    // with null as the second argument.
                    if (viewTypes.FirstOrDefault(x => x.ViewType == Model.CurrentSelectedPane?.Content.GetType()) != null)
                    {
                        Model.CurrentSelectedPane?.PaneViewModel.OpenParametersFile(parameters, null);
                    }
                    else if (viewTypes.Count == 1)
                    {
                        PaneDescription paneDescription = viewTypes.First();
                        Events.OpenPane(this, new OpenPaneEventArgs(paneDescription.ViewType, parameters));
                    }
                    else
                    {
                        // The user picks one of the candidate panes; cancelling the dialog opens
                        // nothing and shows no error.
                        SelectOpeningPaneDialog dialog = new SelectOpeningPaneDialog(path, viewTypes);
                        if (dialog.ShowDialog() == true)
                        {
                            PaneDescription selectedPane = dialog.SelectedPane;
                            Events.OpenPane(this, new OpenPaneEventArgs(selectedPane.ViewType, parameters));
                        }
                    }
                }
                else
                {
                    Logger.Error("找不到能处理{0}类型的模块.", parametersType);
                    // Thrown inside the try, so it is caught below and handled like any parse
                    // failure.
                    throw new FileFormatException("找不到能处理此类型文件的模块.");
                }
            }
            catch (Exception e)
            {
                // Reads the file again only to log its content. If the file cannot be read at all,
                // the content is logged as empty.
                Logger.Error(e, "无法解析路径{0}的文件, 文件内容{1}.", path, ReadFileContentForLog(path));
                ModalMessageBox.Show("您打开的不是有效的参数文件.", MessageLevels.Error);
            }
        }

        /// <summary>
        /// Never throws: any read error yields an empty string, so logging inside the catch cannot
        /// raise a second exception.
        /// </summary>
        private static string ReadFileContentForLog(string path)
        {
            try
            {
                return File.ReadAllText(path);
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        private void OpenSettingsPane(object e)
        {
            Events.OpenSettingsPane(this);
        }

        /// <summary>
        /// Ignores any parameter that is not a string.
        /// </summary>
        private static void OpenUrl(object e)
        {
            if (e is string url)
            {
                HttpProvider.OpenUrl(url);
            }
        }

        /// <summary>
        /// Delegates saving to the selected pane; the can-execute predicate keeps this command
        /// disabled when the pane reports it cannot save.
        /// </summary>
        private void SaveParametersFile(object e)
        {
            Model.CurrentSelectedPane?.PaneViewModel?.SaveParametersFile();
        }

        /// <summary>
        /// Works out which parameters class a file holds. JSON is tried first: its TypeName is
        /// matched against the known class names, and any deserialization error or unknown name
        /// falls through. The fallback treats the file as the line-based format, where the first
        /// line is a type code and the code together with the exact line count picks the class.
        /// Anything else is logged and rejected with FileFormatException.
        /// </summary>
        private Type GetParametersType(string path)
        {
            try
            {
                // A null result gives a null TypeName through the null-conditional, and switching
                // on null reaches the default case.
                switch (JsonFileProvider.Deserialize<IParameters>(File.ReadAllText(path))?.TypeName)
                {
                    case nameof(SingleCylindricalGearParameters): return typeof(SingleCylindricalGearParameters);
                    case nameof(ExternalCylindricalGearParameters): return typeof(ExternalCylindricalGearParameters);
                    case nameof(NgwPlanetaryGearTrainParameters): return typeof(NgwPlanetaryGearTrainParameters);
                    case nameof(StraightBevelGearParameters): return typeof(StraightBevelGearParameters);
                    case nameof(HelicalBevelGearParameters): return typeof(HelicalBevelGearParameters);
                    case nameof(GleasonSpiralBevelGearParameters): return typeof(GleasonSpiralBevelGearParameters);
                    case nameof(EqualPitchBevelGearParameters): return typeof(EqualPitchBevelGearParameters);
                    case nameof(ZaWormWithHelicalGearParameters): return typeof(ZaWormWithHelicalGearParameters);
                    case nameof(ZiWormWithHelicalGearParameters): return typeof(ZiWormWithHelicalGearParameters);
                    case nameof(OneToothDifferenceCycloidalGearParameters): return typeof(OneToothDifferenceCycloidalGearParameters);
                    case nameof(InvoluteSplineParameters): return typeof(InvoluteSplineParameters);
                    default: break;
                }
            }
            catch
            {
            }

            // Reached for non-JSON files and for JSON with an unknown TypeName. The first line is
            // parsed as double and truncated, so "2" and "2.0" both give code 2. An empty file
            // makes lines[0] throw and a non-numeric first line makes double.Parse throw; both
            // leave this method and reach OpenParametersFile's catch.
            string[] lines = File.ReadAllLines(path);
            int type = (int)double.Parse(lines[0]);
            // Code 0 needs 74 lines, since ReadParametersFileV1 reads up to lines[73]. Codes 2, 3
            // and 40 share the 15-line layout, one type line plus 14 values, and differ only by
            // the code; code 4 carries one extra value, hence 16. Example: a file starting with 4
            // and having 16 lines gives GleasonSpiralBevelGearParameters, while 4 with 15 lines is
            // rejected.
            if (type == 0 && lines.Length == 74)
            {
                return typeof(ExternalCylindricalGearParameters);
            }
            if (type == 1 && lines.Length == 137)
            {
                return typeof(NgwPlanetaryGearTrainParameters);
            }
            if (type == 2 && lines.Length == 15)
            {
                return typeof(StraightBevelGearParameters);
            }
            if (type == 3 && lines.Length == 15)
            {
                return typeof(HelicalBevelGearParameters);
            }
            if (type == 4 && lines.Length == 16)
            {
                return typeof(GleasonSpiralBevelGearParameters);
            }
            if (type == 40 && lines.Length == 15)
            {
                return typeof(EqualPitchBevelGearParameters);
            }

            // The file is read once more only for the log message.
            Logger.Error("无法确定文件{0}的类型, 文件内容: {1}", path, File.ReadAllText(path));
            throw new FileFormatException();
        }

        /// <summary>
        /// Determines the type, then tries the JSON reader for that type and, if that throws or
        /// gives null, the line-based reader. Exceptions from both attempts are swallowed, so the
        /// only way out on failure is the FileFormatException below. GetParametersType is outside
        /// any try here, so its own exceptions propagate directly.
        /// </summary>
        private IParameters ReadParametersFile(string path)
        {
            Type type = GetParametersType(path);

            // IXRITRA V2
            try
            {
                // For a line-based file this JSON attempt fails and falls through; the as-cast
                // also turns a result that is not IParameters into null.
                IParameters parameters = JsonFileProvider.Deserialize(File.ReadAllText(path), type) as IParameters;
                if (parameters != null)
                {
                    return parameters;
                }
            }
            catch { }

            // IXRITRA V1
            try
            {
                // ReadParametersFileV1 does not use the detected type; it reads the type code from
                // the file again.
                IParameters parameters = ReadParametersFileV1(path);
                if (parameters != null)
                {
                    return parameters;
                }
            }
            catch { }

            Logger.Error("无法解析文件{0}, 文件内容: {1}", path, File.ReadAllText(path));
            throw new FileFormatException();
        }

        /// <summary>
        /// Reads the line-based format. The first line holds the type code, and what follows
        /// depends on it: code 0 indexes into the lines array read up front, while the other codes
        /// read the StreamReader line by line after the type line, so field order there is file
        /// order. Unknown codes, a missing file or any exception give null, with exceptions logged.
        /// Each successful case ends with CalculateReportParameters before returning.
        /// </summary>
        private static IParameters ReadParametersFileV1(string filePath)
        {
            try
            {
                if (File.Exists(filePath))
                {
                    double pi = Math.PI;
                    // The array and the reader both decode with Encoding.Default, so material
                    // names and heat treatments are compared as decoded that way.
                    string[] lines = File.ReadAllLines(filePath, Encoding.Default);
                    StreamReader inp = new StreamReader(filePath, Encoding.Default);
                    // This consumes the first line, so in the cases below the first ReadLine
                    // returns the second line of the file.
                    int type = (int)double.Parse(inp.ReadLine());
                    switch (type)
                    {
                        case 0:
                            // Case 0 works on lines[], where the index is the zero-based line
                            // number and lines[0] is the type code already read.
                            ExternalCylindricalGearParameters p0 = new ExternalCylindricalGearParameters();
                            p0.Z1 = (int)double.Parse(lines[1]);
                            p0.Z2 = (int)double.Parse(lines[2]);
                            p0.Da1 = double.Parse(lines[3]);
                            p0.Da1Deviation.Upper = double.Parse(lines[4]);
                            p0.Da1Deviation.Lower = double.Parse(lines[5]);
                            p0.Da2 = double.Parse(lines[6]);
                            p0.Da2Deviation.Upper = double.Parse(lines[7]);
                            p0.Da2Deviation.Lower = double.Parse(lines[8]);
                            p0.Df1 = double.Parse(lines[9]);
                            p0.Df1Deviation.Upper = double.Parse(lines[10]);
                            p0.Df1Deviation.Lower = double.Parse(lines[11]);
                            p0.Df2 = double.Parse(lines[12]);
                            p0.Df2Deviation.Upper = double.Parse(lines[13]);
                            p0.Df2Deviation.Lower = double.Parse(lines[14]);
                            // lines[15] and lines[16] change meaning with measurementFlag in
                            // lines[17]: with 0 they are the tooth-span counts stored as K1 and K2
                            // after int truncation, otherwise they are Dp1 and Dp2.
                            double K = double.Parse(lines[15]);
                            double K1 = double.Parse(lines[16]);
                            double measurementFlag = double.Parse(lines[17]);
                            // The flag is truncated, so 0.0 and 0.9 both select the first branch.
                            // There lines[18] to lines[23] hold Wk values and their deviations;
                            // otherwise lines[18] and lines[21] hold M1 and M2, and the values
                            // after them go into the Wk deviation fields.
                            if ((int)measurementFlag == 0)
                            {
                                p0.K1 = (int)K;
                                p0.K2 = (int)K1;
                                p0.Wk1 = double.Parse(lines[18]);
                                p0.Wk1Deviation.Upper = double.Parse(lines[19]);
                                p0.Wk1Deviation.Lower = double.Parse(lines[20]);
                                p0.Wk2 = double.Parse(lines[21]);
                                p0.Wk2Deviation.Upper = double.Parse(lines[22]);
                                p0.Wk2Deviation.Lower = double.Parse(lines[23]);
                            }
                            else
                            {
                                p0.Dp1 = K;
                                p0.Dp2 = K1;
                                p0.M1 = double.Parse(lines[18]);
                                p0.Wk1Deviation.Upper = double.Parse(lines[19]);
                                p0.Wk1Deviation.Lower = double.Parse(lines[20]);
                                p0.M2 = double.Parse(lines[21]);
                                p0.Wk2Deviation.Upper = double.Parse(lines[22]);
                                p0.Wk2Deviation.Lower = double.Parse(lines[23]);
                            }
                            // Index 26 follows 23; entries 24 and 25 are not read, nor 34, 35 and
                            // 56 further down.
                            p0.HaStar1 = double.Parse(lines[26]);
                            p0.HaStar2 = double.Parse(lines[27]);
                            p0.HfStar1 = double.Parse(lines[28]);
                            p0.HfStar2 = double.Parse(lines[29]);
                            p0.Mn = double.Parse(lines[30]);
                            p0.AlphaN = double.Parse(lines[31]);
                            p0.Beta = double.Parse(lines[32]);
                            // One face width is read and copied to both gears.
                            p0.B = double.Parse(lines[33]);
                            p0.B1 = p0.B;
                            p0.B2 = p0.B;
                            p0.APrime = double.Parse(lines[36]);
                            p0.APrimeDeviation.Upper = double.Parse(lines[37]);
                            p0.APrimeDeviation.Lower = double.Parse(lines[38]);
                            // The grade is stored as a number, truncated to int and cast to the
                            // enum; an enum cast accepts any int value.
                            p0.Q = (CylindricalGearAccuracyGrades)(int)double.Parse(lines[39]);
                            p0.FAlpha1 = double.Parse(lines[40]);
                            p0.FAlpha2 = double.Parse(lines[41]);
                            p0.FBeta1 = double.Parse(lines[42]);
                            p0.FBeta2 = double.Parse(lines[43]);
                            p0.Fpt1 = double.Parse(lines[44]);
                            p0.Fpt2 = double.Parse(lines[45]);
                            p0.Fp1 = double.Parse(lines[46]);
                            p0.Fp2 = double.Parse(lines[47]);
                            p0.FfAlpha1 = double.Parse(lines[48]);
                            p0.FfAlpha2 = double.Parse(lines[49]);
                            p0.Fr1 = double.Parse(lines[50]);
                            p0.Fr2 = double.Parse(lines[51]);
                            p0.Ra1 = double.Parse(lines[52]);
                            p0.Ra2 = double.Parse(lines[53]);
                            p0.Hb1 = double.Parse(lines[54]);
                            p0.Hb2 = double.Parse(lines[55]);
                            // Material 1 is matched on the name in lines[57] and the heat
                            // treatment in lines[59], material 2 on lines[58] and lines[60]. Both
                            // strings must match exactly; with no match the property keeps
                            // whatever the new parameters object already holds.
                            Material material = MaterialsProvider.Materials.FirstOrDefault(x => x.Name == lines[57] && x.HeatTreatment == lines[59]);
                            if (material != null)
                            {
                                p0.Material1 = material;
                            }
                            material = MaterialsProvider.Materials.FirstOrDefault(x => x.Name == lines[58] && x.HeatTreatment == lines[60]);
                            if (material != null)
                            {
                                p0.Material2 = material;
                            }
                            p0.Rf1 = double.Parse(lines[61]);
                            p0.Rf2 = double.Parse(lines[62]);
                            p0.Di1 = double.Parse(lines[63]);
                            p0.Di2 = double.Parse(lines[64]);
                            p0.InputPower = double.Parse(lines[65]);
                            p0.InputSpeed = double.Parse(lines[66]);
                            p0.Ka = double.Parse(lines[67]);
                            p0.TBlock = double.Parse(lines[68]);
                            p0.ServiceLife = double.Parse(lines[69]);
                            p0.V40 = double.Parse(lines[70]);
                            p0.KPrime = (int)double.Parse(lines[71]);
                            p0.L = double.Parse(lines[72]);
                            p0.S = double.Parse(lines[73]);
                            // Fills in the measurement data the file did not carry. Flag 0 files
                            // stored Wk, so Dp and M are derived from it; the other branch derives
                            // Wk and K from the stored M. In both branches the M deviations come
                            // from M values computed at the Wk limits.
                            if ((int)measurementFlag == 0)
                            {
                                double Wk11 = p0.Wk1;
                                double Wk22 = p0.Wk2;
                                double jd1 = p0.Wk1Deviation.Upper;
                                double jd2 = p0.Wk1Deviation.Lower;
                                double je1 = p0.Wk2Deviation.Upper;
                                double je2 = p0.Wk2Deviation.Lower;
                                // Limits are the nominal value plus each deviation. Example: Wk1 =
                                // 30.00 with Upper 0.05 and Lower -0.10 gives WkMax1 = 30.05 and
                                // WkMin1 = 29.90.
                                double WkMax1 = Wk11 + jd1;
                                double WkMin1 = Wk11 + jd2;
                                double WkMax2 = Wk22 + je1;
                                double WkMin2 = Wk22 + je2;
                                double apt = p0.AlphaN;
                                double at = p0.Beta;
                                double mn = p0.Mn;
                                int Z11 = p0.Z1;
                                int Z21 = p0.Z2;
                                int K11 = p0.K1;
                                int K2 = p0.K2;
                                double da1 = p0.Da1;
                                double da2 = p0.Da2;
                                double x1 = 1;
                                // AlphaN and Beta are stored in degrees and converted to radians
                                // for these Algorithm calls: 20 degrees becomes 20 * pi / 180,
                                // about 0.349.
                                double apt1 = apt * pi / 180;
                                double at1 = at * pi / 180;
                                // Each Wk value, nominal and both limits, goes through
                                // Algorithm.wktox, and the results feed dpauto and xtom; x1 is
                                // passed as the constant 1 throughout.
                                double xt = Algorithm.wktox(apt1, at1, mn, Wk11, Z11, K11);
                                double xt1 = Algorithm.wktox(apt1, at1, mn, Wk22, Z21, K2);
                                double xtmax = Algorithm.wktox(apt1, at1, mn, WkMax1, Z11, K11);
                                double xt1max = Algorithm.wktox(apt1, at1, mn, WkMax2, Z21, K2);
                                double xtmin = Algorithm.wktox(apt1, at1, mn, WkMin1, Z11, K11);
                                double xt1min = Algorithm.wktox(apt1, at1, mn, WkMin2, Z21, K2);
                                // Dp is computed from the nominal values only and reused for the
                                // limit calls, so the maximum and minimum M differ from the
                                // nominal M only through the Wk limits.
                                double dp = Algorithm.dpauto(Z11, apt1, x1, xt, mn, da1, at1);
                                double dp1 = Algorithm.dpauto(Z21, apt1, x1, xt1, mn, da2, at1);
                                double m = Algorithm.xtom(at1, apt1, mn, Z11, xt, x1, dp);
                                double m1 = Algorithm.xtom(at1, apt1, mn, Z21, xt1, x1, dp1);
                                double m2 = Algorithm.xtom(at1, apt1, mn, Z11, xtmax, x1, dp);
                                double m11 = Algorithm.xtom(at1, apt1, mn, Z21, xt1max, x1, dp1);
                                double m3 = Algorithm.xtom(at1, apt1, mn, Z11, xtmin, x1, dp);
                                double m12 = Algorithm.xtom(at1, apt1, mn, Z21, xt1min, x1, dp1);
                                // Computed values are stored both as the current and as the
                                // recommended values.
                                p0.Dp1 = dp;
                                p0.Dp2 = dp1;
                                p0.M1 = m;
                                p0.M2 = m1;
                                p0.RecommendedDp1 = dp;
                                p0.RecommendedDp2 = dp1;
                                p0.RecommendedM1 = m;
                                p0.RecommendedM2 = m1;
                                // Deviations are stored relative to nominal. Example: m = 50.00,
                                // m2 = 50.08 and m3 = 49.90 give Upper 0.08 and Lower -0.10.
                                p0.M1Deviation.Upper = m2 - m;
                                p0.M1Deviation.Lower = m3 - m;
                                p0.M2Deviation.Upper = m11 - m1;
                                p0.M2Deviation.Lower = m12 - m1;
                            }
                            else
                            {
                                // Here M and Dp come from the file; MToWk returns Wk and, through
                                // its out parameter, a value that is truncated to int for K1 and
                                // K2.
                                double m = p0.M1;
                                double m1 = p0.M2;
                                double apt = p0.AlphaN;
                                double at = p0.Beta;
                                double mn = p0.Mn;
                                int Z11 = p0.Z1;
                                int Z21 = p0.Z2;
                                double dp = p0.Dp1;
                                double dp1 = p0.Dp2;
                                double da1 = p0.Da1;
                                double da2 = p0.Da2;
                                double x1 = 1;
                                double apt1 = apt * pi / 180;
                                double at1 = at * pi / 180;
                                double Wk1, xt;
                                Wk1 = Algorithm.MToWk(Z11, 1, dp, m, apt, at, mn, da1, out xt);
                                double Wk2, xt1;
                                Wk2 = Algorithm.MToWk(Z21, 1, dp1, m1, apt, at, mn, da2, out xt1);
                                // Truncation example: an out value of 3.7 gives K1 = 3.
                                p0.K1 = (int)xt;
                                p0.K2 = (int)xt1;
                                p0.Wk1 = Wk1;
                                p0.Wk2 = Wk2;
                                double dWk11 = p0.Wk1Deviation.Upper;
                                double dWk12 = p0.Wk1Deviation.Lower;
                                double dWk21 = p0.Wk2Deviation.Upper;
                                double dWk22 = p0.Wk2Deviation.Lower;
                                double WkMax1 = Wk1 + dWk11;
                                double WkMin1 = Wk1 + dWk12;
                                double WkMax2 = Wk2 + dWk21;
                                double WkMin2 = Wk2 + dWk22;
                                // The Wk limits use the values read into the Wk deviation fields
                                // in this branch, added to the Wk just computed.
                                double xtmax = Algorithm.wktox(apt1, at1, mn, WkMax1, Z11, xt);
                                double xt1max = Algorithm.wktox(apt1, at1, mn, WkMax2, Z21, xt1);
                                double xtmin = Algorithm.wktox(apt1, at1, mn, WkMin1, Z11, xt);
                                double xt1min = Algorithm.wktox(apt1, at1, mn, WkMin2, Z21, xt1);
                                double m2 = Algorithm.xtom(at1, apt1, mn, Z11, xtmax, x1, dp);
                                double m11 = Algorithm.xtom(at1, apt1, mn, Z21, xt1max, x1, dp1);
                                double m3 = Algorithm.xtom(at1, apt1, mn, Z11, xtmin, x1, dp);
                                double m12 = Algorithm.xtom(at1, apt1, mn, Z21, xt1min, x1, dp1);
                                // Only the recommended fields are set here; Dp1, Dp2, M1 and M2
                                // already hold the values read from the file.
                                p0.RecommendedDp1 = dp;
                                p0.RecommendedDp2 = dp1;
                                p0.RecommendedM1 = m;
                                p0.RecommendedM2 = m1;
                                p0.M1Deviation.Upper = m2 - m;
                                p0.M1Deviation.Lower = m3 - m;
                                p0.M2Deviation.Upper = m11 - m1;
                                p0.M2Deviation.Lower = m12 - m1;
                            }
                            // Called after all inputs are set, so derived report values see the
                            // final Dp, M and deviation data.
                            p0.CalculateReportParameters();
                            return p0;
                        case 1:
                            // Case 1 reads in sequence; each ReadLine advances one line, so adding
                            // or removing a read shifts every later field.
                            NgwPlanetaryGearTrainParameters p1 = new NgwPlanetaryGearTrainParameters();
                            p1.Z1 = (int)double.Parse(inp.ReadLine());
                            p1.Z2 = (int)double.Parse(inp.ReadLine());
                            p1.Z3 = (int)double.Parse(inp.ReadLine());
                            p1.Cs = (int)double.Parse(inp.ReadLine());
                            p1.Mn = double.Parse(inp.ReadLine());
                            p1.AlphaN = double.Parse(inp.ReadLine());
                            // The file holds one addendum and one dedendum coefficient, and each
                            // is copied to all three gears; face width below is handled the same
                            // way.
                            double haStar = double.Parse(inp.ReadLine());
                            p1.HaStar1 = haStar;
                            p1.HaStar2 = haStar;
                            p1.HaStar3 = haStar;
                            p1.Beta = double.Parse(inp.ReadLine());
                            double hfstar = double.Parse(inp.ReadLine());
                            p1.HfStar1 = hfstar;
                            p1.HfStar2 = hfstar;
                            p1.HfStar3 = hfstar;
                            p1.B = double.Parse(inp.ReadLine());
                            p1.B1 = p1.B;
                            p1.B2 = p1.B;
                            p1.B3 = p1.B;
                            p1.APrime = double.Parse(inp.ReadLine());
                            p1.A = double.Parse(inp.ReadLine());
                            p1.InputMinJnAc = double.Parse(inp.ReadLine());
                            p1.InputMinJnBc = double.Parse(inp.ReadLine());
                            p1.RecommendedMinJn = double.Parse(inp.ReadLine());
                            // A bare ReadLine skips a line whose value is not used.
                            inp.ReadLine();
                            p1.Xn1 = double.Parse(inp.ReadLine());
                            p1.Xn2 = double.Parse(inp.ReadLine());
                            p1.Xn3 = double.Parse(inp.ReadLine());
                            p1.TotalXnAc = double.Parse(inp.ReadLine());
                            p1.TotalXnBc = double.Parse(inp.ReadLine());
                            p1.EpsilonAlphaAc = double.Parse(inp.ReadLine());
                            p1.EpsilonAlphaBc = double.Parse(inp.ReadLine());
                            p1.EpsilonBetaAc = double.Parse(inp.ReadLine());
                            p1.EpsilonBetaBc = double.Parse(inp.ReadLine());
                            p1.EpsilonAlphaAc = double.Parse(inp.ReadLine());
                            p1.EpsilonAlphaBc = double.Parse(inp.ReadLine());
                            p1.EpsilonBetaAc = double.Parse(inp.ReadLine());
                            p1.EpsilonBetaBc = double.Parse(inp.ReadLine());
                            p1.Da1 = double.Parse(inp.ReadLine());
                            p1.RecommendedDa1 = double.Parse(inp.ReadLine());
                            p1.Da2 = double.Parse(inp.ReadLine());
                            p1.Da3 = double.Parse(inp.ReadLine());
                            p1.RecommendedDa2 = double.Parse(inp.ReadLine());
                            p1.RecommendedDa3 = double.Parse(inp.ReadLine());
                            p1.Df1 = double.Parse(inp.ReadLine());
                            p1.RecommendedDf1 = double.Parse(inp.ReadLine());
                            p1.Df2 = double.Parse(inp.ReadLine());
                            p1.Df3 = double.Parse(inp.ReadLine());
                            p1.RecommendedDf2 = double.Parse(inp.ReadLine());
                            p1.RecommendedDf3 = double.Parse(inp.ReadLine());
                            p1.K1 = (int)double.Parse(inp.ReadLine());
                            p1.RecommendedK1 = (int)double.Parse(inp.ReadLine());
                            p1.K2 = (int)double.Parse(inp.ReadLine());
                            p1.RecommendedK2 = (int)double.Parse(inp.ReadLine());
                            p1.K3 = (int)double.Parse(inp.ReadLine());
                            p1.RecommendedK3 = (int)double.Parse(inp.ReadLine());
                            p1.Wk1 = double.Parse(inp.ReadLine());
                            p1.RecommendedWk1 = double.Parse(inp.ReadLine());
                            p1.Wk2 = double.Parse(inp.ReadLine());
                            p1.RecommendedWk2 = double.Parse(inp.ReadLine());
                            p1.Wk3 = double.Parse(inp.ReadLine());
                            p1.RecommendedWk3 = double.Parse(inp.ReadLine());

                            inp.ReadLine();
                            inp.ReadLine();
                            p1.APrimeDeviation.Upper = double.Parse(inp.ReadLine());
                            p1.APrimeDeviation.Lower = double.Parse(inp.ReadLine());
                            p1.Da1Deviation.Upper = double.Parse(inp.ReadLine());
                            p1.Da1Deviation.Lower = double.Parse(inp.ReadLine());
                            p1.Da2Deviation.Upper = double.Parse(inp.ReadLine());
                            p1.Da2Deviation.Lower = double.Parse(inp.ReadLine());
                            p1.Da3Deviation.Upper = double.Parse(inp.ReadLine());
                            p1.Da3Deviation.Lower = double.Parse(inp.ReadLine());
                            p1.Df1Deviation.Upper = double.Parse(inp.ReadLine());
                            p1.Df1Deviation.Lower = double.Parse(inp.ReadLine());
                            p1.Df2Deviation.Upper = double.Parse(inp.ReadLine());
                            p1.Df2Deviation.Lower = double.Parse(inp.ReadLine());
                            p1.Df3Deviation.Upper = double.Parse(inp.ReadLine());
                            p1.Df3Deviation.Lower = double.Parse(inp.ReadLine());
                            p1.Wk1Deviation.Upper = double.Parse(inp.ReadLine());
                            p1.Wk1Deviation.Lower = double.Parse(inp.ReadLine());
                            p1.Wk2Deviation.Upper = double.Parse(inp.ReadLine());
                            p1.Wk2Deviation.Lower = double.Parse(inp.ReadLine());
                            p1.Wk3Deviation.Upper = double.Parse(inp.ReadLine());
                            p1.Wk3Deviation.Lower = double.Parse(inp.ReadLine());
                            p1.Q = (CylindricalGearAccuracyGrades)(int)double.Parse(inp.ReadLine());
                            p1.FAlpha1 = double.Parse(inp.ReadLine());
                            p1.FAlpha2 = double.Parse(inp.ReadLine());
                            p1.FAlpha3 = double.Parse(inp.ReadLine());
                            p1.FBeta1 = double.Parse(inp.ReadLine());
                            p1.FBeta2 = double.Parse(inp.ReadLine());
                            p1.FBeta3 = double.Parse(inp.ReadLine());
                            p1.Fpt1 = double.Parse(inp.ReadLine());
                            p1.Fpt2 = double.Parse(inp.ReadLine());
                            p1.Fpt3 = double.Parse(inp.ReadLine());
                            p1.Fp1 = double.Parse(inp.ReadLine());
                            p1.Fp2 = double.Parse(inp.ReadLine());
                            p1.Fp3 = double.Parse(inp.ReadLine());
                            p1.FfAlpha1 = double.Parse(inp.ReadLine());
                            p1.FfAlpha2 = double.Parse(inp.ReadLine());
                            p1.FfAlpha3 = double.Parse(inp.ReadLine());
                            p1.Fr1 = double.Parse(inp.ReadLine());
                            p1.Fr2 = double.Parse(inp.ReadLine());
                            p1.Fr3 = double.Parse(inp.ReadLine());
                            // Thirteen lines are skipped before the Wk-based derivation.
                            inp.ReadLine();
                            inp.ReadLine();
                            inp.ReadLine();
                            inp.ReadLine();
                            inp.ReadLine();
                            inp.ReadLine();
                            inp.ReadLine();
                            inp.ReadLine();
                            inp.ReadLine();
                            inp.ReadLine();
                            inp.ReadLine();
                            inp.ReadLine();
                            inp.ReadLine();
                            // Same Wk-to-M derivation as case 0 with flag 0, applied to gears 1
                            // and 2 only; gear 3 takes Dp3, M3 and its deviations from the lines
                            // read next. The derivation uses only fields already set, so its place
                            // among the reads does not change the file layout.
                            double Wk11a = p1.Wk1;
                            double Wk22a = p1.Wk2;
                            double jd1a = p1.Wk1Deviation.Upper;
                            double jd2a = p1.Wk1Deviation.Lower;
                            double je1a = p1.Wk2Deviation.Upper;
                            double je2a = p1.Wk2Deviation.Lower;
                            double WkMax1a = Wk11a + jd1a;
                            double WkMin1a = Wk11a + jd2a;
                            double WkMax2a = Wk22a + je1a;
                            double WkMin2a = Wk22a + je2a;
                            double apt2 = p1.AlphaN;
                            double at3 = p1.Beta;
                            double mn1 = p1.Mn;
                            int Z11a = p1.Z1;
                            int Z21a = p1.Z2;
                            int K11a = p1.K1;
                            int K2a = p1.K2;
                            double da11 = p1.Da1;
                            double da21 = p1.Da2;
                            double apt12 = apt2 * pi / 180;
                            double at13 = at3 * pi / 180;
                            double xta = Algorithm.wktox(apt12, at13, mn1, Wk11a, Z11a, K11a);
                            double xt1a = Algorithm.wktox(apt12, at13, mn1, Wk22a, Z21a, K2a);
                            double xtmaxa = Algorithm.wktox(apt12, at13, mn1, WkMax1a, Z11a, K11a);
                            double xt1maxa = Algorithm.wktox(apt12, at13, mn1, WkMax2a, Z21a, K2a);
                            double xtmina = Algorithm.wktox(apt12, at13, mn1, WkMin1a, Z11a, K11a);
                            double xt1mina = Algorithm.wktox(apt12, at13, mn1, WkMin2a, Z21a, K2a);
                            double dpa = Algorithm.dpauto(Z11a, apt12, 1, xta, mn1, da11, at13);
                            double dp1a = Algorithm.dpauto(Z21a, apt12, 1, xt1a, mn1, da21, at13);
                            double ma = Algorithm.xtom(at13, apt12, mn1, Z11a, xta, 1, dpa);
                            double m1a = Algorithm.xtom(at13, apt12, mn1, Z21a, xt1a, 1, dp1a);
                            double m2a = Algorithm.xtom(at13, apt12, mn1, Z11a, xtmaxa, 1, dpa);
                            double m11a = Algorithm.xtom(at13, apt12, mn1, Z21a, xt1maxa, 1, dp1a);
                            double m3a = Algorithm.xtom(at13, apt12, mn1, Z11a, xtmina, 1, dpa);
                            double m12a = Algorithm.xtom(at13, apt12, mn1, Z21a, xt1mina, 1, dp1a);
                            p1.Dp1 = dpa;
                            p1.Dp2 = dp1a;
                            p1.M1 = ma;
                            p1.M2 = m1a;
                            p1.RecommendedDp1 = dpa;
                            p1.RecommendedDp2 = dp1a;
                            p1.RecommendedM1 = ma;
                            p1.RecommendedM2 = m1a;
                            p1.M1Deviation.Upper = m2a - ma;
                            p1.M1Deviation.Lower = m3a - ma;
                            p1.M2Deviation.Upper = m11a - m1a;
                            p1.M2Deviation.Lower = m12a - m1a;
                            p1.Dp3 = double.Parse(inp.ReadLine());
                            p1.M3 = double.Parse(inp.ReadLine());
                            p1.M3Deviation.Upper = double.Parse(inp.ReadLine());
                            p1.M3Deviation.Lower = double.Parse(inp.ReadLine());
                            p1.Ra1 = double.Parse(inp.ReadLine());
                            p1.Ra2 = double.Parse(inp.ReadLine());
                            p1.Ra3 = double.Parse(inp.ReadLine());
                            p1.Rf1 = double.Parse(inp.ReadLine());
                            p1.Rf2 = double.Parse(inp.ReadLine());
                            p1.Rf3 = double.Parse(inp.ReadLine());
                            // Material names are read here but looked up only after the heat
                            // treatments further down, since a match needs both.
                            string material1Name = inp.ReadLine();
                            string material2Name = inp.ReadLine();
                            string material3Name = inp.ReadLine();
                            p1.Hb1 = double.Parse(inp.ReadLine());
                            p1.Hb2 = double.Parse(inp.ReadLine());
                            p1.Hb3 = double.Parse(inp.ReadLine());
                            p1.Di1 = double.Parse(inp.ReadLine());
                            p1.Di2 = double.Parse(inp.ReadLine());
                            p1.Di3 = double.Parse(inp.ReadLine());
                            // Flag 0 means the next line is input power, otherwise torque; the
                            // missing value is computed once speed has been read.
                            double powerOrTorqueFlag = double.Parse(inp.ReadLine());
                            if ((int)powerOrTorqueFlag == 0)
                            {
                                p1.InputPower = double.Parse(inp.ReadLine());
                            }
                            else
                            {
                                p1.T = double.Parse(inp.ReadLine());
                            }
                            p1.InputSpeed = double.Parse(inp.ReadLine());
                            double n1 = p1.InputSpeed;
                            if ((int)powerOrTorqueFlag == 0)
                            {
                                double p1InputPower = p1.InputPower;
                                // Example: InputPower = 7.5 and InputSpeed = 1450 give T = 9549 *
                                // 7.5 / 1450 ≈ 49.39. A speed of 0 gives an infinite or NaN
                                // torque, since double division does not throw.
                                double t2 = 9549 * p1InputPower / n1;
                                p1.T = t2;
                            }
                            else
                            {
                                // Reverse direction: T = 49.39 at 1450 gives 49.39 * 1450 / 9549 ≈
                                // 7.5.
                                double p1In = p1.T * n1 / 9549;
                                p1.InputPower = p1In;
                            }
                            p1.ServiceLife = double.Parse(inp.ReadLine());
                            p1.Ka = double.Parse(inp.ReadLine());
                            p1.V40 = double.Parse(inp.ReadLine());
                            string material1HeatTreatment = inp.ReadLine();
                            string material2HeatTreatment = inp.ReadLine();
                            string material3HeatTreatment = inp.ReadLine();
                            // Unlike case 0, an unmatched material is replaced with a new Material
                            // instead of keeping the object's default.
                            p1.Material1 = MaterialsProvider.Materials.FirstOrDefault(x => x.Name == material1Name && x.HeatTreatment == material1HeatTreatment) ?? new Material();
                            p1.Material2 = MaterialsProvider.Materials.FirstOrDefault(x => x.Name == material2Name && x.HeatTreatment == material2HeatTreatment) ?? new Material();
                            p1.Material3 = MaterialsProvider.Materials.FirstOrDefault(x => x.Name == material3Name && x.HeatTreatment == material3HeatTreatment) ?? new Material();
                            p1.TBlock = double.Parse(inp.ReadLine());
                            p1.CalculateReportParameters();
                            return p1;
                        case 2:
                            // Object initializers run their assignments in written order, so the
                            // property order here is the file order: 14 values after the type
                            // line, 15 lines in all, as GetParametersType checks.
                            StraightBevelGearParameters p2 = new StraightBevelGearParameters()
                            {
                                Z1 = (int)double.Parse(inp.ReadLine()),
                                Z2 = (int)double.Parse(inp.ReadLine()),
                                Me = double.Parse(inp.ReadLine()),
                                ShaftAngle = double.Parse(inp.ReadLine()),
                                Beta = double.Parse(inp.ReadLine()),
                                MinJn = double.Parse(inp.ReadLine()),
                                InputSpeed = double.Parse(inp.ReadLine()),
                                AlphaN = double.Parse(inp.ReadLine()),
                                B = double.Parse(inp.ReadLine()),
                                X1 = double.Parse(inp.ReadLine()),
                                Xt1 = double.Parse(inp.ReadLine()),
                                HaStar = double.Parse(inp.ReadLine()),
                                HfStar = double.Parse(inp.ReadLine()),
                                Q = (BevelGearAccuracyGrades)(int)double.Parse(inp.ReadLine())
                            };
                            p2.CalculateReportParameters();
                            return p2;
                        case 3:
                            // Same 14-value layout as code 2; only the resulting class differs.
                            HelicalBevelGearParameters p3 = new HelicalBevelGearParameters()
                            {
                                Z1 = (int)double.Parse(inp.ReadLine()),
                                Z2 = (int)double.Parse(inp.ReadLine()),
                                Me = double.Parse(inp.ReadLine()),
                                ShaftAngle = double.Parse(inp.ReadLine()),
                                Beta = double.Parse(inp.ReadLine()),
                                MinJn = double.Parse(inp.ReadLine()),
                                InputSpeed = double.Parse(inp.ReadLine()),
                                AlphaN = double.Parse(inp.ReadLine()),
                                B = double.Parse(inp.ReadLine()),
                                X1 = double.Parse(inp.ReadLine()),
                                Xt1 = double.Parse(inp.ReadLine()),
                                HaStar = double.Parse(inp.ReadLine()),
                                HfStar = double.Parse(inp.ReadLine()),
                                Q = (BevelGearAccuracyGrades)(int)double.Parse(inp.ReadLine())
                            };
                            p3.CalculateReportParameters();
                            return p3;
                        case 4:
                            // Adds D0 before Q, giving 15 values and the 16-line file that
                            // GetParametersType expects for code 4.
                            GleasonSpiralBevelGearParameters p4 = new GleasonSpiralBevelGearParameters()
                            {
                                Z1 = (int)double.Parse(inp.ReadLine()),
                                Z2 = (int)double.Parse(inp.ReadLine()),
                                Me = double.Parse(inp.ReadLine()),
                                ShaftAngle = double.Parse(inp.ReadLine()),
                                Beta = double.Parse(inp.ReadLine()),
                                MinJn = double.Parse(inp.ReadLine()),
                                InputSpeed = double.Parse(inp.ReadLine()),
                                AlphaN = double.Parse(inp.ReadLine()),
                                B = double.Parse(inp.ReadLine()),
                                X1 = double.Parse(inp.ReadLine()),
                                Xt1 = double.Parse(inp.ReadLine()),
                                HaStar = double.Parse(inp.ReadLine()),
                                HfStar = double.Parse(inp.ReadLine()),
                                D0 = (CutterDiameterOptions)(int)double.Parse(inp.ReadLine()),
                                Q = (BevelGearAccuracyGrades)(int)double.Parse(inp.ReadLine())
                            };
                            p4.CalculateReportParameters();
                            return p4;
                        case 40:
                            // Same 14-value layout as codes 2 and 3.
                            EqualPitchBevelGearParameters p40 = new EqualPitchBevelGearParameters()
                            {
                                Z1 = (int)double.Parse(inp.ReadLine()),
                                Z2 = (int)double.Parse(inp.ReadLine()),
                                Me = double.Parse(inp.ReadLine()),
                                ShaftAngle = double.Parse(inp.ReadLine()),
                                Beta = double.Parse(inp.ReadLine()),
                                MinJn = double.Parse(inp.ReadLine()),
                                InputSpeed = double.Parse(inp.ReadLine()),
                                AlphaN = double.Parse(inp.ReadLine()),
                                B = double.Parse(inp.ReadLine()),
                                X1 = double.Parse(inp.ReadLine()),
                                Xt1 = double.Parse(inp.ReadLine()),
                                HaStar = double.Parse(inp.ReadLine()),
                                HfStar = double.Parse(inp.ReadLine()),
                                Q = (BevelGearAccuracyGrades)(int)double.Parse(inp.ReadLine())
                            };
                            p40.CalculateReportParameters();
                            return p40;
                        // Unknown codes leave the switch and reach the final return null.
                        default:
                            break;
                    }
                }
            }
            catch (Exception e)
            {
                // Logged and turned into null, so ReadParametersFile reports the failure with its
                // own FileFormatException.
                Logger.Error(e, "无法解析将文件{0}解析为V1版本的IXRITRA文件.", filePath);
                return null;
            }
            return null;
        }

        /// <summary>
        /// Command entry point; the parameter is ignored.
        /// </summary>
        private void Connect(object e)
        {
            Connect();
        }

        /// <summary>
        /// Authenticates while the model shows a connecting state. An AuthenticationException opens
        /// the edition selection dialog with the exception's message; any other error asks whether
        /// to retry, and yes starts a new Connect that this call does not await. Being async void,
        /// it returns to its caller at the first await.
        /// </summary>
        private async void Connect()
        {
            Model.StartConnectingServer();

            try
            {
                await EditionManager.AuthenticateAsync();
            }
            catch (AuthenticationException ex)
            {
                // Busy state is cleared before the dialog opens, so the connecting state is not
                // shown while the dialog is up.
                Model.StopBusy();

                new SelectApplicationEditionDialog(ex.Message).ShowDialog();
            }
            catch (Exception ex)
            {
                Model.StopBusy();

                if (ModalMessageBox.ShowYesOrNo($"遇到错误：{Environment.NewLine}{ex.Message}{Environment.NewLine}是否重试？", MessageLevels.Error))
                {
                    Connect();
                }
            }
            Model.StopBusy();
        }

        /// <summary>
        /// Repeats authentication every 30 minutes on a timer thread. The state before the attempt
        /// is kept, so dialogs appear only when this attempt turned a connected state into a
        /// disconnected one; failures while already disconnected stay silent. WPF windows must be
        /// created on the UI thread, so the dialogs go through the dispatcher.
        /// </summary>
        private static async void Timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Ping server automatically.
            bool previousConnected = ConnectionStates.IsConnected;
            try
            {
                await EditionManager.AuthenticateAsync();
            }
            catch (AuthenticationException ex)
            {
                if (previousConnected && !ConnectionStates.IsConnected)
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        return new SelectApplicationEditionDialog(ex.Message).ShowDialog();
                    });
            }
            catch (Exception exception)
            {
                // For errors other than authentication the user is asked first; answering yes
                // opens the edition dialog with an empty message.
                if (previousConnected && !ConnectionStates.IsConnected &&
                    ModalMessageBox.ShowYesOrNo(exception.Message, MessageLevels.Error)) Application.Current.Dispatcher.Invoke(() =>
                    {
                        return new SelectApplicationEditionDialog("").ShowDialog();
                    });
            }
        }

        /// <summary>
        /// Shows the selected pane's parameters in a separate window. The pane view model and its
        /// model are reached by reflection through properties named Model and Parameters, so a pane
        /// whose view model lacks either, or whose value is null, gets the warning instead.
        /// </summary>
        private void ShowParameters(object arg)
        {
            var viewModel = Model.CurrentSelectedPane?.PaneViewModel;
            var model = viewModel?.GetType().GetRuntimeProperty("Model")?.GetValue(viewModel);
            var parameters = model?.GetType().GetRuntimeProperty("Parameters")?.GetValue(model);
            if (parameters == null)
            {
                ModalMessageBox.Show("当前页面不支持参数显示。", MessageLevels.Warning);
                return;
            }

            ShowParametersWindow window = new ShowParametersWindow()
            {
                PaneTitle = Model.CurrentSelectedPane.Title,
                SelectedObject = parameters
            };
            // Show rather than ShowDialog, so the window stays open while the user keeps working
            // in the main window.
            window.Show();
        }
    }
}

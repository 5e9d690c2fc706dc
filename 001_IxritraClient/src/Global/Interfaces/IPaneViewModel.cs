/*
 * Pane view model contract, disposable through both IViewModel and IDisposable. It pairs the
 * CanExportStepFile, CanSaveParametersFile and CanExportReportFile flags with their actions, and
 * adds dirty state, selection, close preview and parameter loading.
 */
using System;
using System.Reflection;
using Ixritra.Client.Global.Enumerations;
using Ixritra.Client.Global.Models;

namespace Ixritra.Client.Global.Interfaces
{
    [Obfuscation]
    public interface IPaneViewModel : IViewModel, IDisposable
    {
        bool CanExportStepFile { get; }

        bool CanSaveParametersFile { get; }

        bool CanExportReportFile { get; }

        bool IsDirty { get; }

        void ExportStepFile();

        void ExportReportFile(ReportFileType fileType);

        void OnIsSelectedChanged(bool isSelected);

        void OpenParametersFile(IParameters parameters, OpenParametersExtraConfig extraConfig);

        bool PreviewClose();

        void SaveParametersFile();
    }
}

/*
 * Default implementation of IPaneViewModel: every capability flag is false, the matching
 * operations throw NotImplementedException, and closing is always allowed. A subclass that returns
 * true from a Can* property must therefore also override the method that goes with it.
 */
using System;
using System.ComponentModel;
using Ixritra.Client.Global;
using Ixritra.Client.Global.Enumerations;
using Ixritra.Client.Global.Interfaces;
using Ixritra.Client.Global.Models;
using Ixritra.Client.Model;

namespace Ixritra.Client.Gui.Mvvm
{
    public class PaneViewModel<TPaneModel, TParameters> : Disposable, IPaneViewModel
         where TPaneModel : PaneModel<TParameters>
        where TParameters : class, INotifyPropertyChanged, IParameters, new()
    {
        #region Methods

        private string _recordFilePath;

        protected virtual string RecordFilePath
        {
            // Computed once and cached. GetType gives the runtime type, so each subclass gets its
            // own file, e.g. Records\ExternalSplineToInternalSplinePaneViewModel.eta, and the
            // first read creates the Records folder.
            get => _recordFilePath ?? (_recordFilePath = ConstantValues.AppDataSubRecordsDirectory + "\\" + GetType().Name + "." + ConstantValues.DefaultParametersFileExtensionString);
        }

        public virtual void OnLoaded()
        {
        }

        public virtual void OpenParametersFile(IParameters parameters, OpenParametersExtraConfig extraConfig)
        {
            throw new NotImplementedException();
        }

        public virtual bool CanSaveParametersFile => false;

        public virtual void SaveParametersFile()
        {
            throw new NotImplementedException();
        }

        public virtual bool CanExportStepFile => false;

        public virtual void ExportStepFile()
        {
            throw new NotImplementedException();
        }

        public virtual bool CanExportReportFile => false;

        public virtual void ExportReportFile(ReportFileType fileType)
        {
            throw new NotImplementedException();
        }

        public virtual bool IsDirty => false;

        public virtual void OnIsSelectedChanged(bool isSelected)
        { }

        /// <summary>
        /// An override returning false keeps the pane open.
        /// </summary>
        public virtual bool PreviewClose() => true;

        #endregion
    }
}

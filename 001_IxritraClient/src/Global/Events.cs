/*
 * Static hub of events that lets panes and services reach each other without holding references to
 * one another. Each raise method forwards its arguments to the matching static event and does
 * nothing when no handler is attached. Handlers added to these static events stay referenced until
 * they are removed. ConnectionStates.Update raises ConnectionStatesUpdated with a null sender.
 */
using System;
using Ixritra.Client.Global.Interfaces;
using Ixritra.Client.Global.Models;

namespace Ixritra.Client.Global
{
    public static class Events
    {
        /// <summary>
        /// 打开指定面板的事件
        /// </summary>
        public static event EventHandler<OpenPaneEventArgs> OpenPaneEvent;

        public static void OpenPane(object sender, OpenPaneEventArgs e)
        {
            OpenPaneEvent?.Invoke(sender, e);
        }

        /// <summary>
        /// 关闭指定面板的事件
        /// </summary>
        public static event EventHandler<Type> ClosePaneEvent;

        /// <summary>
        /// The view type itself is the event argument, so handlers choose the pane to close by its
        /// type.
        /// </summary>
        public static void ClosePane(object sender, Type viewType)
        {
            ClosePaneEvent?.Invoke(sender, viewType);
        }

        /// <summary>
        /// 打开设置面板的事件
        /// </summary>
        public static event EventHandler OpenSettingsPaneEvent;

        public static void OpenSettingsPane(object sender)
        {
            OpenSettingsPaneEvent?.Invoke(sender, EventArgs.Empty);
        }

        /// <summary>
        /// 打开手册面板的事件
        /// </summary>
        public static event EventHandler OpenManualPaneEvent;

        public static void OpenManualPane(object sender)
        {
            OpenManualPaneEvent?.Invoke(sender, EventArgs.Empty);
        }

        public static event EventHandler<Build3DModelEventArgs> Build3DEvent;

        /// <summary>
        /// Packs the parameters and the flag into one Build3DModelEventArgs; callers that omit the
        /// flag get false.
        /// </summary>
        public static void Build3D(object sender, IParameters parameters, bool useSphericalInvolute = false)
        {
            Build3DEvent?.Invoke(sender, new Build3DModelEventArgs(parameters,useSphericalInvolute));
        }

        /// <summary>
        /// 打开3D建模面板的事件
        /// </summary>
        public static event EventHandler<IParameters> Open3DModelingPaneEvent;

        /// <summary>
        /// The caller's parameters object is handed to handlers as the event argument.
        /// </summary>
        public static void Open3DModelingPane(object sender, IParameters parameters)
        {
            Open3DModelingPaneEvent?.Invoke(sender, parameters);
        }

        public static event EventHandler<IParameters> OpenBevelGearForceAnalysisPaneEvent;

        public static void OpenBevelGearForceAnalysisPane(object sender, IParameters parameters)
        {
            OpenBevelGearForceAnalysisPaneEvent?.Invoke(sender, parameters);
        }


        #region Global Events

        public static event EventHandler ApplicationInitializedEvent;

        public static void ApplicationInitialized(object sender)
        {
            ApplicationInitializedEvent?.Invoke(sender, EventArgs.Empty);
        }

        /// <summary>
        /// 连接状态更新事件
        /// </summary>
        public static event EventHandler ConnectionStatesUpdatedEvent;

        public static void ConnectionStatesUpdated(object sender)
        {
            ConnectionStatesUpdatedEvent?.Invoke(sender, EventArgs.Empty);
        }

        #endregion
    }
}

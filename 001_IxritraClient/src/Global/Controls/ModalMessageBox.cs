/*
 * Thin wrapper over the WPF MessageBox. Both public methods funnel into ShowOnUiThread, which
 * moves to the UI dispatcher if needed, picks an owner window and an icon from the level, and
 * returns the button pressed; ShowYesOrNo is true only for Yes.
 */
using System;
using System.Windows;
using Ixritra.Client.Global.Converters;
using Ixritra.Client.Global.Enumerations;

namespace Ixritra.Client.Global.Controls
{
    /// <summary>
    /// Modal message box titled with the level's name. May be called from any thread: the box is
    /// shown on the UI thread.
    /// </summary>
    public static class ModalMessageBox
    {
        public static void Show(string message, MessageLevels level = MessageLevels.Information, Window owner = null)
        {
            ShowOnUiThread(message, level, owner, MessageBoxButton.OK);
        }

        public static bool ShowYesOrNo(string message, MessageLevels level = MessageLevels.Warning, Window owner = null)
        {
            return ShowOnUiThread(message, level, owner, MessageBoxButton.YesNo) == MessageBoxResult.Yes;
        }

        private static MessageBoxResult ShowOnUiThread(string message, MessageLevels level, Window owner, MessageBoxButton button)
        {
            var dispatcher = Application.Current?.Dispatcher;
            // With no Application or dispatcher, the box is shown directly on the calling thread.
            if (dispatcher != null && !dispatcher.CheckAccess())
            {
                // Invoke is synchronous, so the calling thread blocks until the user closes the
                // box and then gets its result.
                return dispatcher.Invoke(() => ShowOnUiThread(message, level, owner, button));
            }

            owner = owner ?? Application.Current?.MainWindow;
            var title = new EnumToDisplayNameConverter().Convert(level, null, typeof(MessageLevels), null) as string;
            // Any level besides Information and Warning gets the error icon.
            var image = level == MessageLevels.Information ? MessageBoxImage.Information
                : level == MessageLevels.Warning ? MessageBoxImage.Warning : MessageBoxImage.Error;
            // An owner that is missing or not yet loaded is skipped, and the box is shown without
            // one.
            return owner != null && owner.IsLoaded
                ? MessageBox.Show(owner, message, title, button, image)
                : MessageBox.Show(message, title, button, image);
        }
    }
}

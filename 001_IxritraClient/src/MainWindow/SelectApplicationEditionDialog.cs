/*
 * A dialog where the user picks an application edition, enters a user id, captcha and enterprise
 * domain, and confirms. Its fields are filled from stored settings and written back on confirm, on
 * close and when a captcha is sent. Confirm records the chosen edition in
 * ConnectionStates.Edition. For the Personal edition it first logs in over HTTP with the user id
 * and captcha. For every edition it then awaits Instances.EditionManager.AuthenticateAsync and
 * closes only if that succeeds. Sending a captcha starts a 120-second countdown on the send
 * button.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Navigation;
using Ixritra.Client.DataProviders;
using Ixritra.Client.Global;
using Ixritra.Client.Global.Controls;
using Ixritra.Client.Global.Enumerations;
using Ixritra.Client.Global.Models;
using Ixritra.Client.Properties;
using Ixritra.Shared.NetStandard.Enumerations;
using Xceed.Wpf.Toolkit;
using Application = System.Windows.Application;

namespace Ixritra.Client.MainWindow
{
    /// <summary>
    ///     SelectApplicationEditionDialog.xaml 的交互逻辑
    /// </summary>
    [Obfuscation(Feature = "Apply to all members", Exclude = false)]
    public partial class SelectApplicationEditionDialog
    {
        //设置软件版本并确认
        public SelectApplicationEditionDialog(string errorMessage = "")
        {
            InitializeComponent();

            // Setting the owner ties the dialog to the application's main window.
            Owner = Application.Current.MainWindow;

            // SetRadioButtons throws ArgumentOutOfRangeException if ConnectionStates.Edition is
            // none of the four known editions, so construction fails in that case.
            SetRadioButtons();

            // A null or empty argument shows the default prompt; any other text replaces the
            // prompt and is drawn in a fixed RGB colour.
            if (string.IsNullOrEmpty(errorMessage))
            {
                HeaderTextBlock.Text = "请选择您的软件版本，并配置相应设置项。";
            }
            else
            {
                HeaderTextBlock.Text = errorMessage;
                HeaderTextBlock.Foreground = new SolidColorBrush(Color.FromRgb(220, 53, 69));
            }

            // Prefill from the stored settings, so values saved by an earlier session reappear
            // here.
            UserIdTextBox.Text = ApplicationSettingsProvider.ApplicationSettings.UserId;
            EnterpriseServerUrlTextBox.Text = ApplicationSettingsProvider.ApplicationSettings.EnterpriseDomain;
        }

        private void Hyperlink_OnRequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // UseShellExecute = true hands the link to the shell's default handler instead of
            // treating the URI as a program path.
            Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri) { UseShellExecute = true });
        }

        private void CancelButton_OnClick(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private async void ConfirmButton_OnClick(object sender, RoutedEventArgs e)
        {
            // Saving comes first, so the user's input persists even when login or authentication
            // below fails.
            SaveEnterpriseDomain();
            SavePersonalLoginDetails();
            ShowConnectingToServerBusyContent();
            // The edition is written to ConnectionStates before login, so a failed login still
            // leaves the new edition in place.
            SetApplicationEdition();
            // Only the Personal edition logs in here; the other editions go straight to
            // AuthenticateAsync.
            if (ConnectionStates.Edition == ApplicationEditions.Personal)
            {
                try
                {
                    await LoginAsync();
                }
                catch (Exception exception)
                {
                    // The busy indicator is cleared before the message appears, and the return
                    // keeps the dialog open so the user can retry.
                    StopBusy();
                    ModalMessageBox.Show(exception.Message, MessageLevels.Error, this);
                    return;
                }
            }

            try
            {
                //手机验证或者加密锁验证
                await Instances.EditionManager.AuthenticateAsync();
                // Close runs only after successful authentication, and closing triggers OnClosing,
                // which saves the fields again.
                Close();
            }
            catch (Exception exception)
            {
                StopBusy();
                ModalMessageBox.Show(exception.Message, MessageLevels.Error, null);
            }
        }

        private void SetRadioButtons()
        {
            // All four buttons are collapsed and only Free and Personal are shown again, so a
            // checked Professional or Enterprise button below stays hidden.
            FreeRadioButton.Visibility = Visibility.Collapsed;
            PersonalRadioButton.Visibility = Visibility.Collapsed;
            ProfessionalRadioButton.Visibility = Visibility.Collapsed;
            EnterpriseRadioButton.Visibility = Visibility.Collapsed;

            FreeRadioButton.Visibility = Visibility.Visible;
            PersonalRadioButton.Visibility = Visibility.Visible;

            switch (ConnectionStates.Edition)
            {
                case ApplicationEditions.Free:
                    FreeRadioButton.IsChecked = true;
                    break;
                case ApplicationEditions.Personal:
                    PersonalRadioButton.IsChecked = true;
                    break;
                case ApplicationEditions.Professional:
                    ProfessionalRadioButton.IsChecked = true;
                    break;
                case ApplicationEditions.Enterprise:
                    EnterpriseRadioButton.IsChecked = true;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        private void SetApplicationEdition()
        {
            // The first checked button in the order Free, Personal, Professional, Enterprise wins;
            // if none is checked, ConnectionStates.Edition is left unchanged.
            if (FreeRadioButton.IsChecked == true)
            {
                ConnectionStates.Edition = ApplicationEditions.Free;
                return;
            }

            if (PersonalRadioButton.IsChecked == true)
            {
                ConnectionStates.Edition = ApplicationEditions.Personal;
                return;
            }

            if (ProfessionalRadioButton.IsChecked == true)
            {
                ConnectionStates.Edition = ApplicationEditions.Professional;
                return;
            }

            if (EnterpriseRadioButton.IsChecked == true)
            {
                ConnectionStates.Edition = ApplicationEditions.Enterprise;
            }
        }

        private void UpdateDongleButton_OnClick(object sender, RoutedEventArgs e)
        {
            Instances.EditionManager.UpdateDongle();
        }

        /// <summary>
        /// This runs on every close, including Cancel, so edits are kept even when the user
        /// dismisses the dialog.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            SaveEnterpriseDomain();
            SavePersonalLoginDetails();
        }

        private void SaveEnterpriseDomain()
        {
            // The whole settings object is saved after one property is overwritten.
            var applicationSettings = ApplicationSettingsProvider.ApplicationSettings;
            applicationSettings.EnterpriseDomain = EnterpriseServerUrlTextBox.Text;
            ApplicationSettingsProvider.Save(applicationSettings);
        }

        private async void SendCaptchaButton_OnClick(object sender, RoutedEventArgs e)
        {
            // Input is saved before it is checked, so even an empty user id gets stored.
            SavePersonalLoginDetails();
            HideTip();
            if (string.IsNullOrEmpty(UserIdTextBox.Text))
            {
                ModalMessageBox.Show("请输入手机号或邮箱！", MessageLevels.Error, this);
                return;
            }

            try
            {
                ShowSendingCaptchaBusyContent();
                await HttpProvider.SendCaptchaAsync(UserIdTextBox.Text);
                StopBusy();
                ShowTip("验证码已发送，请查收。");
                // System.Timers.Timer raises Elapsed on a thread-pool thread, which is why each
                // tick is marshalled to the UI dispatcher before touching the button.
                var timer = new Timer(1000);
                var remainingSeconds = 120;
                SendCaptchaButton.IsEnabled = false;
                SendCaptchaButton.Content = $"{remainingSeconds}秒后重新获取";
                timer.Elapsed += delegate
                {
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        // The pre-decrement makes the label read 120 at start, 119 after the first
                        // tick, and so on. After the 120th tick it reaches 0, and the timer stops
                        // and the button is restored.
                        SendCaptchaButton.Content = $"{--remainingSeconds}秒后重新获取";
                        if (remainingSeconds > 0)
                        {
                            return;
                        }

                        timer.Stop();
                        SendCaptchaButton.IsEnabled = true;
                        SendCaptchaButton.Content = "发送";
                    });
                };
                timer.Start();
            }
            catch (Exception exception)
            {
                StopBusy();
                ModalMessageBox.Show(exception.Message, MessageLevels.Error, this);
            }
        }

        private void ShowTip(string tip)
        {
            TipTextBlock.Text = tip;
            TipTextBlock.Visibility = Visibility.Visible;
        }

        private void HideTip()
        {
            TipTextBlock.Text = string.Empty;
            TipTextBlock.Visibility = Visibility.Collapsed;
        }

        private void SavePersonalLoginDetails()
        {
            // The user id goes to ApplicationSettingsProvider while the captcha goes to
            // Settings.Default, so the two values live in separate stores.
            var applicationSettings = ApplicationSettingsProvider.ApplicationSettings;
            applicationSettings.UserId = UserIdTextBox.Text;
            ApplicationSettingsProvider.Save(applicationSettings);

            Settings.Default.Captcha = CaptchaTextBox.Text;
            Settings.Default.Save();
        }

        private void ShowSendingCaptchaBusyContent()
        {
            BusyIndicator.BusyContent = "正在发送验证码，请稍后。。。";
            BusyIndicator.IsBusy = true;
        }

        private void ShowConnectingToServerBusyContent()
        {
            BusyIndicator.BusyContent = "正在连接，请稍后。。。";
            BusyIndicator.IsBusy = true;
        }

        private void StopBusy()
        {
            BusyIndicator.IsBusy = false;
        }

        private async Task LoginAsync()
        {
            // These checks throw plain exceptions whose messages ConfirmButton_OnClick shows to
            // the user.
            if (string.IsNullOrEmpty(UserIdTextBox.Text))
            {
                throw new Exception("请输入手机号或邮箱！");
            }


            // The pattern needs exactly six characters matching \d, so "12345" or "1234567" fails
            // and "123456" passes. In .NET, \d also accepts non-ASCII Unicode digits.
            if (!Regex.IsMatch(CaptchaTextBox.Text, @"^\d{6}$"))
            {
                throw new Exception("请输入6位验证码！");
            }

            await HttpProvider.LoginAsync(UserIdTextBox.Text, CaptchaTextBox.Text);
        }
    }
}

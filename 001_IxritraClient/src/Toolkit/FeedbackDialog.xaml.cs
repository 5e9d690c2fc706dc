/*
 * Lets the user write a problem description and optional contact text, optionally upload the
 * latest log file, and submit both as one feedback record through HttpProvider. The busy indicator
 * is switched on before any network call. It is switched off on every exit path, including the
 * early returns for a missing log path or a failed upload. A separate button opens the latest log
 * with the shell so the user can look at it before sending.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Ixritra.Client.DataProviders;
using Ixritra.Client.Global;
using Ixritra.Client.Global.Controls;
using Ixritra.Client.Global.Enumerations;
using Ixritra.Client.Global.Models;


namespace Ixritra.Client.Toolkit
{
	/// <summary>
	/// FeedbackDialog.xaml 的交互逻辑
	/// </summary>
	public partial class FeedbackDialog : Window
	{
		public FeedbackDialog()
		{
			InitializeComponent();
			Owner = Application.Current.MainWindow;
		}

		private void OpenLatestLogFileButton_OnClick(object sender, RoutedEventArgs e)
		{
			var latestLogFilePath = ConstantValues.LatestLogFilePath;
			if (string.IsNullOrEmpty(latestLogFilePath))
			{
				ModalMessageBox.Show("找不到日志文件。", MessageLevels.Error, this);
				return;
			}
			// UseShellExecute makes the operating system open the log with the program associated
			// with its file type, instead of trying to start the path as an executable.
			System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(latestLogFilePath) { UseShellExecute = true });
		}

		private async void SubmitButton_OnClick(object sender, RoutedEventArgs e)
		{
			var description = DescriptionTextBox.Text;
			var contact = ContactTextBox.Text;
			// Only the description is required; an empty contact is submitted as it is.
			if (string.IsNullOrEmpty(description))
			{
				ModalMessageBox.Show("请输入您的问题描述，详细的描述有助于我们分析问题。", MessageLevels.Warning, this);
				return;
			}

			BusyIndicator.IsBusy = true;
			var feedback = new ApplicationFeedback { Description = description, Contact = contact };
			if (UploadLatestLogFileCheckBox.IsChecked == true)
			{
				if (string.IsNullOrEmpty(ConstantValues.LatestLogFilePath))
				{
					BusyIndicator.IsBusy = false;
					ModalMessageBox.Show("找不到日志文件，请取消勾选上传日志文件后重试。", MessageLevels.Error, this);
					return;
				}
				try
				{
					// The name returned by the upload is stored on the feedback so the submitted
					// record can refer to the uploaded log.
					var fileName = await HttpProvider.UploadLatestLogFile();
					feedback.LogFilename = fileName;
				}
				catch (Exception exception)
				{
					BusyIndicator.IsBusy = false;
					ModalMessageBox.Show(exception.Message, MessageLevels.Error, this);
					return;
				}
			}

			var result = await HttpProvider.SubmitFeedbackAsync(feedback);
			BusyIndicator.IsBusy = false;

			// SubmitFeedbackAsync reports the outcome as a bool, which picks the thank-you or the
			// retry message.
			if (result)
				ModalMessageBox.Show("提交成功，感谢您提出的宝贵意见！", MessageLevels.Information, this);
			else
				ModalMessageBox.Show("提交失败，请稍后重试，或者通过电话与我们取得联系。", MessageLevels.Error, this);
		}

		private void CancelBase_OnClick(object sender, RoutedEventArgs e)
		{
			Close();
		}
	}
}

/*
 * Dialog that offers an application update and downloads it. Construction starts an unawaited
 * fetch of the latest version for the current edition. The OK button downloads the installer into
 * the temp folder, reports progress through a bound property, starts the installer and closes the
 * main window. One cancellation source is shared between the download and OnClosing, so closing
 * the dialog stops any transfer in progress. A failed attempt sets the Error status, and OK can
 * then be pressed again to retry.
 */
using Ixritra.Client.Global.Enumerations;
using Ixritra.Client.Global.Models;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using Ixritra.Client.DataProviders;
using static Ixritra.Client.Global.Instances;
using NLog;
using Ixritra.Client.Properties;

namespace Ixritra.Client.Toolkit
{
	/// <summary>
	/// NewVersionDialog.xaml 的交互逻辑
	/// </summary>
	[Obfuscation]
	public sealed partial class NewVersionDialog : INotifyPropertyChanged
	{
		private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

		public NewVersionDialog()
		{
			InitializeComponent();

			Owner = Application.Current.MainWindow;
			DownloadStatus = DownloadStatus.NotStart;
			// OnLoaded is async void and is not awaited, so the constructor returns before
			// LatestVersionInfo is set. If that fetch fails, the error is only logged and
			// LatestVersionInfo stays null.
			OnLoaded();
		}

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// A fresh token source is created for each download attempt. It is read by both
		/// OkButton_OnClick and OnClosing.
		/// </summary>
		private CancellationTokenSource _cts;
		private DownloadStatus _downloadStatus;
		private ApplicationVersion _latestVersionInfo;
		private double _downloadProgressValue;

		public DownloadStatus DownloadStatus
		{
			get
			{
				return _downloadStatus;
			}
			set
			{
				// This setter has no equality check, so every assignment raises PropertyChanged,
				// including one that keeps the same value.
				_downloadStatus = value;
				OnPropertyChanged();
			}
		}

		public ApplicationVersion LatestVersionInfo
		{
			get
			{
				return _latestVersionInfo;
			}
			set
			{
				_latestVersionInfo = value;
				OnPropertyChanged();
			}
		}

		public double DownloadProgressValue
		{
			get { return _downloadProgressValue; }
			set
			{
				_downloadProgressValue = value;
				OnPropertyChanged();
			}
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			// The null-conditional covers a dialog that is closed before any download has started.
			_cts?.Cancel();
			base.OnClosing(e);
		}

		private void CancelButton_OnClick(object sender, RoutedEventArgs e)
		{
			Close();
		}

		private async void OkButton_OnClick(object sender, RoutedEventArgs e)
		{
			// Only NotStart and Error start a download, and Error is what allows a retry after a
			// failure. If LatestVersionInfo is still null at this point, the DownloadLink access
			// throws inside the try, gets logged, and sets the status to Error.
			if (DownloadStatus == DownloadStatus.NotStart ||
			    DownloadStatus == DownloadStatus.Error)
			{
				// Any earlier source is cancelled before it is replaced, so only one attempt is
				// ever tied to _cts.
				_cts?.Cancel();
				_cts = new CancellationTokenSource();
				DownloadStatus = DownloadStatus.Downloading;
				try
				{
					var latestVersionInfo = await
						HttpProvider.GetRemoteFileNameAsync(LatestVersionInfo.DownloadLink,
							_cts.Token);

					// Path.GetFileName keeps only the last segment of the remote name. For
					// example, "dl/v2/setup.exe" becomes "setup.exe".
					var filename = string.IsNullOrEmpty(latestVersionInfo)
						? null
						: Path.GetFileName(latestVersionInfo);
					// A name made only of dots, such as "..", trims to length 0, so it falls back
					// to the fixed installer name just like an empty name does.
					if (string.IsNullOrEmpty(filename) || filename.Trim('.').Length == 0)
					{
						filename = "IXRITRA-Setup.exe";
					}
					var filePath = Path.Combine(Path.GetTempPath(), filename);

					await HttpProvider.DownloadFileToLocalAsync(LatestVersionInfo.DownloadLink,
						filePath,
						new Progress<double>(OnDownloadingUpdateProgressChanged), _cts.Token);

					DownloadStatus = DownloadStatus.Done;

					// UseShellExecute lets the operating system open the downloaded file. The main
					// window is closed right after the process starts.
					Process.Start(new ProcessStartInfo(filePath) { UseShellExecute = true });
					Application.Current.MainWindow?.Close();
				}
				catch (Exception ex)
				{
					Logger.Error(ex, "下载更新时出错.");
					DownloadStatus = DownloadStatus.Error;
				}
			}
			else if (DownloadStatus != DownloadStatus.Downloading &&
			         DownloadStatus != DownloadStatus.Done)
			{
				throw new ArgumentOutOfRangeException();
			}
		}

		private void OnDownloadingUpdateProgressChanged(double progress)
		{
			DownloadProgressValue = progress;
		}

		private async void OnLoaded()
		{
			try
			{
				LatestVersionInfo = await HttpProvider.GetLatestApplicationVersionAsync(
					EditionManager
						.ApplicationEdition);
			}
			catch (Exception ex)
			{
				Logger.Error(ex, "无法获取最新的软件版本信息.");
			}
		}

		[NotifyPropertyChangedInvocator]
		private void OnPropertyChanged([CallerMemberName] string propertyName = null)
		{
			// CallerMemberName fills propertyName with the calling property's name, so the setters
			// above pass no argument.
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}

using System;
using System.Diagnostics;
using System.Collections;
using System.Collections.Generic;
using System.ServiceProcess;
using System.Windows.Forms;
using Alachisoft.GardaRia.Common;
using Alachisoft.GardaRia.Licensing;
using Alachisoft.GardaRia.Management;
using Alachisoft.GardaRia.ManagerApp;
using Alachisoft.GardaRia.ManagerApp.UI;
using Alachisoft.GardaRia.ManagerApp.Utility;
using Alachisoft.GardaRia.ManagerApp.UI.Dialogs;
using Alachisoft.GardaRia.Common.Logger;
namespace Alachisoft.GardaRia.ManagerApp
{
	/// <summary>
	/// This class is responsible for launching the GUI of the Manager tool. 
	/// </summary>
	internal class Application
	{
		private static BackendTasks _worker;

		/// <summary>
		/// This function starts the backend worker tasks of the tool
		/// </summary>
		public static void InitInstance()
		{
			// The count is bumped before the worker starts, so the usage report includes this
			// launch.
			AppOptions.UsageStats.BumpAppRunCount();
			_worker = new BackendTasks();
			_worker.Start();
		}

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main()
		{
			// Both handlers are attached first so failures during the splash or option loading are
			// reported. UI-thread exceptions go to the crash dialog; other unhandled exceptions
			// only reach the event log.
			AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
			System.Windows.Forms.Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(AppThreadException);
			try
			{
				// display splash
				Splash.BeginSplash();

				// we need it whether or not a close initiated by the update function or shell.
				AppOptions.Refresh();

				try
				{
					// init instance
					InitInstance();

					// create and show main form
					MainFrame form = new MainFrame();

					Splash.Owner = form;    //for message boxes and forms to appear over splash screen
					Splash.ParentForm = form; // for opening pop-up cache dialog as disabled note

					System.Windows.Forms.Application.EnableVisualStyles();

					// synchronous
					System.Windows.Forms.Application.Run(form);

					// cleanup //
					_worker.Stop();
				}
				finally
				{
					// This runs even when startup or the message loop throws, so options are
					// applied before the crash handler below runs.
					AppOptions.Apply();
				}
			}
			catch (Exception ex)
			{
				// Startup failures take the same path as UI-thread exceptions: crash report, then
				// exit.
				AppThreadException(null, new System.Threading.ThreadExceptionEventArgs(ex));
			}
		}

		static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
		{
			Alachisoft.GardaRia.Common.AppUtil.LogEvent(((Exception)e.ExceptionObject).ToString(), EventLogEntryType.Error);
		}

		public static event EventHandler ThreadExit;

		/// <summary>
		/// Shows the crash report and always calls Exit, even if the dialog itself fails.
		/// </summary>
		private static void AppThreadException(object source, System.Threading.ThreadExceptionEventArgs e)
		{
			try
			{
				Alachisoft.GardaRia.ManagerApp.UI.Dialogs.DlgCrashReport dlg = new Alachisoft.GardaRia.ManagerApp.UI.Dialogs.DlgCrashReport(e.Exception);
				dlg.ShowDialog();
			}
			catch
			{ }
			finally
			{
				System.Windows.Forms.Application.Exit();
			}
		}

		internal class Splash
		{
			private static Alachisoft.GardaRia.ManagerApp.UI.Dialogs.DlgSplash _splash;

			internal static System.Windows.Forms.Form Owner
			{
				// Ignored when no splash was started.
				set { if (_splash != null) _splash.Owner = value; }
			}

			internal static Alachisoft.GardaRia.ManagerApp.UI.MainFrame ParentForm
			{
				set { if (_splash != null) _splash.ParentForm = value; }
			}

			internal static void BeginSplash()
			{
				_splash = new Alachisoft.GardaRia.ManagerApp.UI.Dialogs.DlgSplash();
				_splash.Show();
			}

			internal static void EndSplash()
			{
				_splash.Close();
			}
		}

		/// <summary>
		/// Private sub class to maintain all background tasks of the tool.
		/// </summary>
		private class BackendTasks : AsyncWorker
		{
			/// <summary>
			/// A failed license lookup counts as Free, so usage is posted in that case. Any other
			/// error is swallowed.
			/// </summary>
			protected override void Run()
			{
				try
				{
					LicenseManager.LicenseType type ;
                    try
                    {
                        type = LicenseManager.LicenseMode(null);
                    }
                    catch (Exception)
                    {
                        type = LicenseManager.LicenseType.Free;
                    }
					if (type == LicenseManager.LicenseType.Free || type == LicenseManager.LicenseType.LGPL)
					{
						PostUsageData();
					}
				}
				catch (Exception) { }
			}

			/// <summary>
			/// The email is read from the registry under UserInfo. If it is missing, the null is
			/// sent as an empty field by MakeWebParameters.
			/// </summary>
			private void PostUsageData()
			{
				System.Collections.IDictionary param = new System.Collections.Hashtable();
				param["runCount"] = AppOptions.UsageStats.AppRunCount;
				param["cacheCount"] = AppOptions.UsageStats.NumCache;
				param["parCount"] = AppOptions.UsageStats.NumParCluster;
				param["repCount"] = AppOptions.UsageStats.NumRepCluster;
				string regPath = RegHelper.ROOT_KEY + "\\UserInfo";
				param["email"] = (string)RegHelper.GetRegValue(regPath, "email", 0);
				param["installCode"] = Alachisoft.GardaRia.ManagerApp.Utility.AppUtil.GetProductCode();

				WebUtil.CallHttpUrl("https://www.vendor.example/webservices/usage.php", param);
			}
		}
	}
}

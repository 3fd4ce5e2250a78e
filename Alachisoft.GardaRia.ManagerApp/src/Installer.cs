using System;
using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;
using Microsoft.Win32;

namespace Alachisoft.GardaRia.ManagerApp
{
	[RunInstaller(true)]
	public class Installer : System.Configuration.Install.Installer
	{
		private System.ComponentModel.Container components = null;
		public Installer()
		{
			InitializeComponent();
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
		}
		#endregion

        public override void Install(IDictionary stateServer)
        {
            try
            {
                base.Install(stateServer);

                // The GardaRia key is opened writable and must already exist; if it doesn't,
                // OpenSubKey returns null, the next call throws, and the rethrow fails the
                // install.
                RegistryKey alachisoft = Registry.LocalMachine.OpenSubKey(@"Software\Alachisoft\GardaRia", true);

                RegistryKey recentProjects = alachisoft.CreateSubKey(@"GardaRia Manager\Recent Projects");
                // One variable is reused for every key, so each SetValue goes to the key created
                // just before it.
                recentProjects = alachisoft.CreateSubKey(@"GardaRia Manager\UsageStats");
                recentProjects.SetValue("AppRunCount", 0);
                recentProjects.SetValue("NumCache", 0);
                recentProjects.SetValue("NumPartitionedCluster", 0);
                recentProjects.SetValue("NumReplicatedCluster", 0);

                // Security is created empty, with no values.
                recentProjects = alachisoft.CreateSubKey(@"GardaRia Manager\Options\Security");

                recentProjects = alachisoft.CreateSubKey(@"GardaRia Manager\Options\Statistics");
                recentProjects.SetValue("ShowCount", true);
                recentProjects.SetValue("ShowAvgAdd", true);
                recentProjects.SetValue("ShowAvgDelete", true);
                recentProjects.SetValue("ShowAvgFetch", true);
                recentProjects.SetValue("ShowAvgUpdate", true);
                recentProjects.SetValue("ShowHits", true);
                recentProjects.SetValue("ShowMisses", true);
                recentProjects.SetValue("ShowExpirations", true);
                recentProjects.SetValue("ShowEvictions", true);
                recentProjects.SetValue("ShowRequests", true);

                // At this point the variable holds the Statistics key, so this creates GardaRia
                // Manager\Options\Statistics\Options.
                recentProjects = recentProjects.CreateSubKey(@"Options");               
            }
            catch (Exception) { throw; }
            finally { }

        }

        public override void Uninstall(IDictionary stateServer)
        {
            try
            {               
                // Any failure here is swallowed, including a missing GardaRia key, so removing
                // settings never blocks the uninstall.
                try
                {
                   RegistryKey alachisoft = Registry.LocalMachine.OpenSubKey(@"Software\Alachisoft\GardaRia", true);
                    // One tree delete removes every key and value that Install wrote under GardaRia
                    // Manager.
                    alachisoft.DeleteSubKeyTree(@"GardaRia Manager");
                }
                catch (Exception) { }
            }
            finally
            {
                // The finally block ensures the base uninstall runs even if cleanup fails.
                base.Uninstall(stateServer);
            }
        }
    }
}

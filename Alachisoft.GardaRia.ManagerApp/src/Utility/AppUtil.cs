using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Alachisoft.GardaRia.Common;
using Alachisoft.GardaRia.Config.Dom;
using Alachisoft.GardaRia.Licensing;

namespace Alachisoft.GardaRia.ManagerApp.Utility
{
	/// <summary>
	/// Helpers of the manager itself: its captions, its settings and the installation it runs
	/// from, and small jobs several windows share. The product's own helpers are in
	/// Alachisoft.GardaRia.Common.AppUtil.
	/// </summary>
	internal class AppUtil
	{
		/// <summary>
		/// Title of the main window.
		/// </summary>
		private const string MAIN_WINDOW_CAPTION = "GardaRia Manager";

		/// <summary>
		/// Longest file name shown in a menu; longer ones are shortened in the middle.
		/// </summary>
		private const int MAX_FILE_NAME_LENGTH = 50;

		/// <summary>
		/// Name of the value, under the product's key, that holds the product code of the
		/// installation.
		/// </summary>
		private const string PRODUCT_CODE_VALUE = "ProductCode";

		/// <summary>
		/// The product code the installation recorded under the product's key; null when none is
		/// recorded.
		/// </summary>
		public static string GetProductCode()
		{
			return RegHelper.GetRegValue(RegHelper.ROOT_KEY, PRODUCT_CODE_VALUE, 0) as string;
		}

		/// <summary>
		/// Shortens a file path for a menu: a path of up to 50 characters stays as it is; a longer
		/// one keeps its root and as many of its last parts as fit, with "..." between, e.g.
		/// "C:\...\projects\cluster.ncproj". The file name itself is always kept whole. Null gives
		/// an empty string.
		/// </summary>
		public static string GetValideSizeFileName(string fileName)
		{
			if (fileName == null) return string.Empty;
			if (fileName.Length <= MAX_FILE_NAME_LENGTH) return fileName;

			char separator = fileName.IndexOf('\\') >= 0 ? '\\' : '/';
			string[] parts = fileName.Split(separator);
			if (parts.Length < 3) return fileName;

			// The root is the first part (a drive, or empty for a path from the top); the tail
			// grows part by part from the file name for as long as it fits.
			string root = parts[0] + separator + "..." + separator;
			string tail = parts[parts.Length - 1];
			for (int i = parts.Length - 2; i > 0; i--)
			{
				string longer = parts[i] + separator + tail;
				if (root.Length + longer.Length > MAX_FILE_NAME_LENGTH) break;
				tail = longer;
			}
			return root + tail;
		}

		/// <summary>
		/// Full path of the manager's executable, which holds the assembly-discovery classes other
		/// application domains create.
		/// </summary>
		public static string GetExecutableName()
		{
			return typeof(AppUtil).Assembly.Location;
		}

		/// <summary>
		/// Copies assemblies to every node a cache runs on: to <paramref name="atNode"/> for a local
		/// cache, to the registered server nodes for a clustered cache. Every file of
		/// <paramref name="depAsmPath"/>, when it is given, goes with them. The outcome is shown to
		/// the user in a message box over <paramref name="owner"/>: the failures, node by node, or
		/// that all were copied.
		/// </summary>
		public static void CopyAssembliesToNodes(string atNode, string[] fileNames, string depAsmPath, CacheServerConfig settings, Control owner)
		{
			List<string> files = new List<string>(fileNames);
			if (!string.IsNullOrEmpty(depAsmPath))
				files.AddRange(Directory.GetFiles(depAsmPath));

			StringBuilder errors = new StringBuilder();
			using (new BusyCursor())
			{
				foreach (string file in files)
				{
					string name = Path.GetFileName(file);
					try
					{
						Dictionary<string, Exception> results = AppManager.CopyAsmbilies(atNode, settings.Name, settings.CacheType, name, File.ReadAllBytes(file));
						if (results == null) continue;
						foreach (KeyValuePair<string, Exception> result in results)
						{
							if (result.Value != null)
								errors.Append("'" + name + "' on node '" + result.Key + "': " + result.Value.Message + "\r\n");
						}
					}
					catch (Exception e)
					{
						errors.Append("'" + name + "': " + e.Message + "\r\n");
					}
				}
			}

			if (errors.Length > 0)
				UIShell.ErrorBox(owner, "Failed to deploy the following assemblies:\r\n" + errors.ToString());
			else
				UIShell.InfoBox(owner, "Assemblies deployed successfully.");
		}

		/// <summary>
		/// The initial hosts of a cluster: "node[port],node[port]", in node order.
		/// </summary>
		public static string CreateHostsList(Dictionary<NodeIdentity, StatusInfo> nodes, int port)
		{
			List<string> hosts = new List<string>();
			foreach (NodeIdentity node in nodes.Keys)
				hosts.Add(node.NodeName + "[" + port + "]");
			return string.Join(",", hosts.ToArray());
		}

		/// <summary>
		/// A setting of the manager: the value <paramref name="key"/> of the registry key
		/// <paramref name="section"/>, as text; null when it is not set.
		/// </summary>
		public static string GetAppSetting(string section, string key)
		{
			object value = RegHelper.GetRegValue(section, key, 0);
			return value == null ? null : Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Title of the main window.
		/// </summary>
		public static string GetMainWindowCaption()
		{
			return MAIN_WINDOW_CAPTION;
		}

		/// <summary>
		/// What the main window's title says about the licence of this machine's cache server,
		/// e.g. " - No license installed"; the licence check is LicenseManager's.
		/// </summary>
		public static string ServerStatusCaption
		{
			get
			{
				LicenseManager.LicenseType type = LicenseManager.LicenseMode(null);
				if (type == LicenseManager.LicenseType.Unlicensed)
					return " - No license installed";
				return " - " + type.ToString() + " license";
			}
		}

		/// <summary>
		/// Whether the text holds any white-space character.
		/// </summary>
		public static bool HasWhiteSpace(string text)
		{
			foreach (char c in text)
			{
				if (char.IsWhiteSpace(c)) return true;
			}
			return false;
		}

		/// <summary>
		/// The kind of licence installed on this machine, as LicenseManager reports it.
		/// </summary>
		public static LicenseManager.LicenseType lic
		{
			get { return LicenseManager.LicenseMode(null); }
		}
	}
}

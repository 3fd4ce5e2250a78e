/*
 * Uninstall cleanup run from Main in a fixed order: it first kills web-server worker and
 * cache-service processes so their assemblies are less likely to be in use, then deletes two
 * registry subtrees, then strips the install folder's entries from the machine Path, and finally
 * deletes matching assembly folders from both global assembly cache roots. The static InstallDir
 * is shared between Main and SetPath, set by the first and rewritten by the second. Almost every
 * step swallows its own exceptions so one failure does not stop the later ones.
 */
using System;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;

namespace GAC_Cleaner
{
    internal class Program
    {
        /// <summary>
        /// Machine-level install directory; SetPath overwrites it with the matching Path entry and
        /// then with its sibling folder name.
        /// </summary>
        static string InstallDir;
        static void Main(string[] args)
        {
            stopGardaRiaProcess();

            // If the key is absent OpenSubKey returns null, and the wrapper below swallows the
            // resulting exception, so both deletes become no-ops.
            RegistryKey RegKeyAlachisoft = Registry.LocalMachine.OpenSubKey("Software\\Alachisoft\\GardaRia", true);
            DeleteSubKeyTree(RegKeyAlachisoft, "GardaRia Manager");
            DeleteSubKeyTree(RegKeyAlachisoft, "NCMonitor");

            // May be null when no machine Path exists; SetPath's Split then throws and its catch
            // skips the update.
            String path = Environment.GetEnvironmentVariable("Path", EnvironmentVariableTarget.Machine); 
            try
            {
                InstallDir = Environment.GetEnvironmentVariable("NCHOME", EnvironmentVariableTarget.Machine);
            }
            catch { }
            SetPath(path);

            string winDir = Environment.ExpandEnvironmentVariables("%windir%");
            // Both the older and the newer framework cache roots are scanned, and each is skipped
            // if missing.
            string[] dirPaths = { Path.Combine(winDir, "assembly"), Path.Combine(winDir, @"Microsoft.NET\assembly") };
            string[] gacFold = { "GAC", "GAC_32", "GAC_MSIL", "GAC_64" };

            foreach (string gacPath in dirPaths)
            {
                //check if the following directory exists in the system or not,
                //if it exists then we need to clean this directory
                if (Directory.Exists(gacPath))
                {
                    foreach (string subDir in gacFold)
                    {
                        DirectoryInfo dirInfo = new DirectoryInfo(Path.Combine(gacPath, subDir));
                        if (dirInfo.Exists)
                        {
                            CLEAN_GAC(dirInfo);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Deletes every file in the system directory whose name exactly matches, case-sensitively,
        /// and ignores files that cannot be deleted.
        /// </summary>
        static void RemoveLicense()
        {
            string systemPath = Environment.SystemDirectory;
            DirectoryInfo sys = new DirectoryInfo(systemPath);
            FileInfo[] files = sys.GetFiles();

            foreach (FileInfo file in files)
            {
                if (file.Name.Equals("nclicense.dll"))
                {
                    try
                    {
                        file.Delete();
                    }
                    catch (Exception e)
                    {
                        // Ignore: License file could not be deleted
                    }
                }
            }
        }

        /// <summary>
        /// Wraps the registry call so a missing subkey, a null key or denied access is silently
        /// ignored.
        /// </summary>
        static void DeleteSubKeyTree(RegistryKey key, string Subkey)
        {
            try
            {
                key.DeleteSubKeyTree(Subkey);
            }
            catch { }
        }

        /// <summary>
        /// Splits on ';' and drops only parts exactly equal to entry, case-sensitively, keeping
        /// empty parts; for example "C:\a;C:\b;C:\a" with "C:\a" gives "C:\b".
        /// </summary>
        private static string RemovePathEntry(string path, string entry)
        {
            System.Collections.Generic.List<string> kept = new System.Collections.Generic.List<string>();
            foreach (string part in path.Split(';'))
            {
                if (!part.Equals(entry))
                    kept.Add(part);
            }
            return String.Join(";", kept.ToArray());
        }

        /// <summary>
        /// Any exception, including a null path, leaves the machine Path unchanged.
        /// </summary>
        static void SetPath(String path)
        {
            try
            {
                string[] paths = path.Split(';');
                // Without the variable, a fallback substring is searched for instead.
                if (String.IsNullOrEmpty(InstallDir))
                {
                    InstallDir = "NACtivate";
                }
                for (int i = 0; i < paths.Length; i++)
                {
                    // The first entry containing the search text, ignoring case, becomes
                    // InstallDir; if none matches, InstallDir keeps the search text and usually
                    // nothing is removed.
                    if (paths[i].ToLower().Contains(InstallDir.ToLower().Trim()))
                    {
                        InstallDir = paths[i];
                        break;
                    }
                }
                Console.WriteLine(InstallDir);

                // Only entries exactly equal to the matched entry are removed; every other entry
                // is kept as it is.
                path = RemovePathEntry(path, InstallDir);
                // Swaps between the two sibling folder names so both can be removed:
                // "C:\X\NActivate" becomes "C:\X\tools" and the reverse. Replace is
                // case-sensitive.
                if (InstallDir.Contains("NActivate"))
                {
                    InstallDir = InstallDir.Replace("NActivate", "tools");
                }
                else if(InstallDir.Contains("tools"))
                {
                    InstallDir = InstallDir.Replace("tools", "NActivate");
                }
                path = RemovePathEntry(path, InstallDir);

                // Writing a machine-level variable needs administrative rights; a failure lands in
                // the empty catch.
                Environment.SetEnvironmentVariable("Path", path, EnvironmentVariableTarget.Machine);
                Console.WriteLine("System Variable Path Successfully set");
            }
            catch (Exception e)
            {
            }
        }

        static void stopGardaRiaProcess()
        {    
            string processName = "aspnet_wp";

            OperatingSystem winOs = Environment.OSVersion;
            // && binds tighter than ||, so versions 5.2 and any 6.x use w3wp, while 5.1 keeps
            // aspnet_wp.
            if (winOs.Version.Major == 5 && winOs.Version.Minor > 1 || winOs.Version.Major == 6)
                processName = "w3wp";

            Process[] allproc = Process.GetProcessesByName(processName);
            if (allproc != null)
            {
                foreach (Process proc in allproc)
                {
                    // A process that has already exited or cannot be killed is skipped.
                    try { proc.Kill(); }
                    catch { }
                }
            }

            processName = "ncachesvc";
            allproc = Process.GetProcessesByName(processName);
            if (allproc != null)
            {
                foreach (Process proc in allproc)
                {
                    try { proc.Kill(); }
                    catch { }
                }
            }

        }

        /// <summary>
        /// Makes up to two passes over dir, deleting each subfolder whose name contains the prefix,
        /// and reports whatever still exists afterwards.
        /// </summary>
        private static void CLEAN_GAC(DirectoryInfo dir)
        {
            bool _workComplete = false;
            string message = null;
            try
            {
                foreach (DirectoryInfo varDir in dir.GetDirectories())
                {
                    if (varDir.Name.Contains("Alachisoft.GardaRia."))
                    {
                        try
                        {
                            varDir.Delete(true);
                        }
                        catch (Exception ex)
                        {

                        }
                        // A folder still reported as existing is added to the list and marks the
                        // pass incomplete.
                        if (varDir.Exists)
                        {
                            message = message + varDir.Name + "\n";
                            _workComplete = true;
                            continue;
                        }
                        Console.WriteLine(("Deleting \t" + varDir.Name));
                    }
                }

                // A retry happens only if something remained; the 5-second pause gives processes
                // time to release files, and the message is rebuilt from this pass alone.
                if (_workComplete)
                {
                    message = "";
                    _workComplete = false;
                    System.Threading.Thread.Sleep(5000);
                    foreach (DirectoryInfo varDir in dir.GetDirectories())
                    {
                        if (varDir.Name.Contains("Alachisoft.GardaRia."))
                        {
                            try
                            {
                                varDir.Delete(true);
                            }
                            catch (Exception ex)
                            {

                            }
                            if (varDir.Exists)
                            {
                                message = message + varDir.Name + "\n";
                                _workComplete = true;
                                continue;
                            }
                            Console.WriteLine(("Deleting \t" + varDir.Name));
                        }
                    }
                }
                
                if (_workComplete)
                {
                    string tobeShown = "Some process may be using the following Assemblies:\n\n";
                    tobeShown += message;
                    // Trims from the last "\GAC" on, so "C:\Windows\assembly\GAC_MSIL" shows
                    // "C:\Windows\assembly"; callers only pass GAC* folders, so the text is always
                    // found.
                    tobeShown += "\nFor successfull Uninstall you have to manually remove these files from: " + dir.FullName.Substring(0, dir.FullName.LastIndexOf(@"\GAC"));
                    System.Windows.Forms.MessageBox.Show(tobeShown, "Access Denied", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                }
            }
            catch (Exception ex)
            {
                // Catches failures such as GetDirectories being denied, which abandon the rest of
                // this folder.
                Console.WriteLine(ex.ToString());
            }
        }

    }
}

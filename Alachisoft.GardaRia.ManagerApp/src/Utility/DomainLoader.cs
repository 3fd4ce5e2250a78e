/*
 * Finds the computers visible on the local network and reports each one to a UI control. Run, an
 * override of the AsyncWorker base, first asks WMI for this machine's domain. It then calls the
 * Windows NetServerEnum API for workstations and servers. It walks the returned unmanaged array of
 * _SERVER_INFO_100 records and passes each lower-cased name, with the domain, to the detect
 * callback on the control's thread. Failures are shown in message boxes, then the native buffer is
 * freed and the completion callback, if set, is posted with a null result.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Management;

namespace Alachisoft.GardaRia.ManagerApp.Utility
{
    #region	Domain loader
    /// <summary>
    /// Loader for network aware applications, it will return the list of all machines connected to LAN in a domain.
    /// </summary>
    internal class DomainLoader : AsyncWorker
    {
        /// <summary>
        /// Control whose thread runs both callbacks through Invoke and BeginInvoke, so its window
        /// handle must exist by the time Run executes.
        /// </summary>
        private Control _form;
        private OnDetectNodeDelegate _ondetect;
        private OnScanComplete _onscancomplete;

        /// <summary>
        /// Callback function to be called when a new node is detected.
        /// </summary>
        public delegate void OnDetectNodeDelegate(string domain, string node);

        /// <summary>
        /// Callback function to be called when the load operation finishes.
        /// </summary>
        /// <param name="result"></param>
        public delegate void OnScanComplete(object result);

        public DomainLoader(Control form, OnDetectNodeDelegate ondetect, OnScanComplete onscancomplete)
        {
            _form = form;
            _ondetect = ondetect;
            _onscancomplete = onscancomplete;
        }

        /// <summary>
        /// Passing -1 lets NetServerEnum allocate whatever size it needs and return every entry in
        /// one call, which is why the resume handle is never sent back.
        /// </summary>
        private const int MAX_PREFERRED_LENGTH = -1;
        /// <summary>
        /// These flags are OR-ed into a server type of 3, so both workstations and servers are
        /// listed.
        /// </summary>
        private const int SV_TYPE_WORKSTATION = 0x00000001;
        private const int SV_TYPE_SERVER = 0x00000002;

        [DllImport("Netapi32", CharSet = CharSet.Auto, SetLastError = true), System.Security.SuppressUnmanagedCodeSecurityAttribute]
        public static extern int NetServerEnum([MarshalAs(UnmanagedType.LPTStr)] string ServerNane, // must be null
                    int dwLevel,
                    ref IntPtr pBuf,
                    int dwPrefMaxLen,
                    out int dwEntriesRead,
                    out int dwTotalEntries,
                    int dwServerType,
                    [MarshalAs(UnmanagedType.LPTStr)] string domain, // null for login domain
                    out int dwResumeHandle
                    );

        [DllImport("Netapi32", SetLastError = true), System.Security.SuppressUnmanagedCodeSecurityAttribute]
        public static extern int NetApiBufferFree(IntPtr pBuf);

        /// <summary>
        /// Mirrors the native level-100 record; field order and the wide-string name must match,
        /// because records are read by byte offset using Marshal.SizeOf.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct _SERVER_INFO_100
        {
            internal int sv100_platform_id;
			[MarshalAs(UnmanagedType.LPWStr)] internal string sv100_name;
        }
        protected override void Run()
        {
            IntPtr pBuffer = IntPtr.Zero;
            IntPtr ptr = IntPtr.Zero;
            int retVal = 0;
            int entriesRead = 0;
            int totalEntries = 0;
            int resumeHandle = 0;
            // Stride between records: on 64-bit the 4-byte int pads to 8 and the pointer adds 8,
            // giving 16, so record 2 starts at pBuffer + 32.
            int nStructSize = Marshal.SizeOf(typeof(_SERVER_INFO_100));
            // Stays at this value if the WMI query throws or returns no row, and every node is
            // then reported with it.
            string domain = string.Empty;
            ManagementObjectSearcher searcher = null;
            ManagementObjectCollection objCollection = null;

            try
            {
                ManagementScope scope = new ManagementScope(ManagementPath.DefaultPath.NamespacePath);
                string strQuery = "SELECT * FROM Win32_ComputerSystem";
                SelectQuery query = new SelectQuery(strQuery);
                searcher = new ManagementObjectSearcher(scope, query);
                objCollection = searcher.Get();
                // There should be just one entry.
                foreach (ManagementObject strObj in objCollection)
                {
                    // If several rows came back, the last row's domain would win.
                    domain = (string)strObj.Properties["Domain"].Value;
                }
            }
            catch (Exception) { }
            finally
            {
                // Both are disposed even when the query throws partway.
                if (searcher != null)
                    searcher.Dispose();
                if (objCollection != null)
                    objCollection.Dispose();
            }

            try
            {
                //searching for local nodes of computer in network neighbourhood
                retVal = NetServerEnum(null, 100, ref pBuffer, MAX_PREFERRED_LENGTH,
                                         out entriesRead, out totalEntries, SV_TYPE_WORKSTATION | SV_TYPE_SERVER,
                                             null, out resumeHandle);
                // Zero means success, and only then are entriesRead records valid in the buffer.
                if (retVal == 0)
                {
                    for (int i = 0; i < entriesRead; i++)
                    {
                        // The address is computed as a 64-bit integer so the offset does not
                        // overflow on 64-bit pointers.
                        ptr = new IntPtr((long)pBuffer + (i * nStructSize));
                        _SERVER_INFO_100 svrInfo = (_SERVER_INFO_100)Marshal.PtrToStructure(ptr, typeof(_SERVER_INFO_100));

						// Invoke blocks until the UI handler returns, so nodes are delivered one
						// at a time and in buffer order.
						_form.Invoke(_ondetect, new object[] { domain, svrInfo.sv100_name.ToLower() });
                    }
                }
                else if (retVal == 6118)//The list of servers for this workgroup is not currently available
                    MessageBox.Show("No browser servers found. Make sure that computer is connected to network and that network services are running", "Select Cluster", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception exc)
            {
                // Also catches failures from the UI handler, since Invoke rethrows them here.
                MessageBox.Show("Problem with acessing network computers\r\n" + exc.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Runs on every path to release the buffer NetServerEnum allocated, after the loop
                // has finished reading it.
                NetApiBufferFree(pBuffer);
                // BeginInvoke does not wait, so Run can end before the completion handler runs,
                // and null is the only result ever passed.
                if (_onscancomplete != null)
                    _form.BeginInvoke(_onscancomplete, new object[] { null });
            }
        }
    }
    #endregion
}

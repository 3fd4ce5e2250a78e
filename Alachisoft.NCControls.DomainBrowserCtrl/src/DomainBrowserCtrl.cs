namespace Alachisoft.NCControls.DomainBrowserCtrl
{
    using System;
    using System.Diagnostics;
    using System.Windows.Forms;
    using System.Management;
    using System.Runtime.InteropServices;
    using System.Threading;
    using System.Security;

    public partial class DomainBrowserCtrl : UserControl
    {
        //..Type created to give tag to the node of the Tree View
        private enum NodeTag
        {
            PARENTNODE,
            DOMAINNODE,
            SERVERNODE,
        }

        //..Delegate definition to the scanning complete is defined.
        private delegate void OnScanComplete(string domainName, _SERVER_INFO_100[] serversInfo);

        /// <summary>
        /// Field order and types must match the native level 100 record, an int id followed by a
        /// wide-string pointer, or PtrToStructure reads the wrong bytes.
        /// </summary>
        public struct _SERVER_INFO_100
        {
            internal int sv100_platform_id;
            [MarshalAs(UnmanagedType.LPWStr)]
            internal string sv100_name;
        }

        private OnScanComplete _onScanComplete;
        private Thread _scanNeigh;
        private TreeNode _rootNode;

        /// <summary>
        /// PInvoke for the NetServerEnum
        /// </summary>
        /// <returns></returns>
        [DllImport("Netapi32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        public static extern int NetServerEnum(
                string ServerNane,   //LPCWSTR servername, 
                int dwLevel,    //DWORD level,
                ref IntPtr pBuf,//LPBYTE bufptr,  
                int dwPrefMaxLen,   //DWORD prefmaxlen, 
                out int dwEntriesRead,  //LPDWORD entriesread, 
                out int dwTotalEntries, //LPDWORD totalentries, 
                int dwServerType,       //DWORD servertype, 
                string domain,        //LPCWSTR domain, 
                out int dwResumeHandle  //LPDWORD resume_handle
                );
        /// <summary>
        /// P/Invoke for NetApiBufferFree
        /// </summary>
        /// <param name="pBuf">Buffer allocated by the network API</param>
        /// <returns></returns>
        [DllImport("Netapi32.dll", SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        public static extern int NetApiBufferFree(IntPtr pBuf);

        #region [ Implementation of Asynchronous Event Handling ]

        //..Event to pass the selected Server
        public event TreeViewEventHandler ServerNodeSelected;

        #endregion
        /// <summary>
        /// Default constructor, initializes the designer generated components.
        /// </summary>
        public DomainBrowserCtrl()
		{
			InitializeComponent();
		}

        /// <summary>
        /// Method to populate the DomaingBrowser Tree on loading.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DomainBrowserCtrl_Load(object sender, EventArgs e)
        {
            // Hooked at load so a scan still running is aborted when the control goes away rather
            // than calling back into it.
            this.Disposed += new EventHandler(DomainBrowser_Disposed);
            PropulateDomainBrowser();
        }
        /// <summary>
        /// Thread will be aborted if domain browser control is disposed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void DomainBrowser_Disposed(object sender, EventArgs e)
        {
            try
            {
                if (_scanNeigh != null && (_scanNeigh.ThreadState != System.Threading.ThreadState.Aborted || _scanNeigh.ThreadState != System.Threading.ThreadState.AbortRequested))
                {
                    _scanNeigh.Abort();
                }
            }
            catch (ThreadAbortException tae)
            {
                ;
            }
        }
        /// <summary>
        /// Method that handles the Tree View SelectedNode Event, calls the ServerNodeSelected Event if the selected node is ServerNode.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _treeViewDomainLoader_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (((TreeView)sender).SelectedNode.Tag != null)
            {
                // Every tagged node holds a NodeTag, so the cast holds; untagged nodes such as the
                // placeholder are skipped by the null check above.
                if (((NodeTag)((TreeView)sender).SelectedNode.Tag) == NodeTag.SERVERNODE)
                {
                    if (ServerNodeSelected != null)
                    {
                        ServerNodeSelected(sender, e);
                    }
                }
            }
        }
        
        /// <summary>
        /// Initial method that is called on loading, adds the ParentNode
        /// with a dummy child node so that it can be expanded.
        /// </summary>
        private void PropulateDomainBrowser()
        {
            _rootNode = new TreeNode("Network Neighbourhood", 0, 0);
            _rootNode.Tag = NodeTag.PARENTNODE;
            _treeViewDomainLoader.Nodes.Add(_rootNode);

            // A child is needed for the root to show an expand button; ScanComplete replaces it
            // with the real nodes.
            _rootNode.Nodes.Add(new TreeNode("Please wait...", 3, 3));
            _rootNode.Collapse();
        }

        /// <summary>
        /// Method to handle the Tree View AfterExpand Event, which starts a background thread
        /// to scan the network unless a scan thread has already been started.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _treeViewDomainLoader_AfterExpand(object sender, TreeViewEventArgs e)
        {
            try
            {
                // Once a scan thread exists, later expansions return here without starting another
                // scan.
                if (_scanNeigh != null)
                {
                    if (_scanNeigh.ThreadState != System.Threading.ThreadState.Aborted || _scanNeigh.ThreadState != System.Threading.ThreadState.AbortRequested)
                    {
                        return;
                    }
                }
            }
            catch (ThreadAbortException tae)
            {
                return;
            }
            // The delegate must exist before the thread starts, because the thread uses it when it
            // finishes.
            _onScanComplete = new OnScanComplete(ScanComplete);
            _scanNeigh = new Thread(new ThreadStart(ScanNetworkAsync));
            _scanNeigh.Start();
        }

        /// <summary>
        /// Callback invoked on the UI thread when the scan completes,
        /// it first removes the children of the root node 
        /// And then adds the domain node and loads the LAN Computers (Workstations)
        /// Into the TreeView.
        /// </summary>
        /// <param name="domainName"></param>
        /// <param name="serversInfo"></param>
        private void ScanComplete(string domainName, _SERVER_INFO_100[] serversInfo)
        {
            // Removes the placeholder before the domain node is added.
            _rootNode.Nodes.Clear();

            TreeNode domain = new TreeNode(domainName, 1, 1);
            domain.Tag = NodeTag.DOMAINNODE;
            _rootNode.Nodes.Add(domain);

            foreach (_SERVER_INFO_100 serverInfo in serversInfo)
            {
                TreeNode server = new TreeNode(serverInfo.sv100_name.ToLower(), 2, 2);
                server.Tag = NodeTag.SERVERNODE;
                domain.Nodes.Add(server);
            }

            domain.Expand();
        }

        /// <summary>
        /// Method that enumerates the NetWork NeighborHood or the Domain in an synchronous way,
        /// called as an background Thread to scan NeighBorHood asynchronously.
        /// </summary>
        private void ScanNetworkAsync()
        {
            IntPtr pBuf = IntPtr.Zero;
            IntPtr temp = IntPtr.Zero;
            int dwEntriesRead, dwTotalEntries, dwResumeHandle;
            int dwTotalStructSize = Marshal.SizeOf(typeof(_SERVER_INFO_100));
            // Equals SV_TYPE_WORKSTATION | SV_TYPE_SERVER (1 | 2), so both kinds of machine are
            // listed.
            int dwServerType = 0x00000003; // Worksation and Server Type
            string _domainName = String.Empty;

            ManagementObjectSearcher mos = null;
            ManagementObjectCollection moc = null;
            try
            {
                //..Create a new scope interacting with the WMI
                ManagementScope scope = new ManagementScope(ManagementPath.DefaultPath.NamespacePath);

                //..Create the WMI query
                string strComputerSystemquery = "SELECT * FROM Win32_ComputerSystem";
                ObjectQuery queryObj = new SelectQuery(strComputerSystemquery);

                //..Select propeties/fields to get from the query
                mos = new ManagementObjectSearcher(scope, queryObj);

                //..Net the query results
                moc = mos.Get();

                foreach (ManagementObject mo in moc)
                {
                    // If several objects come back, the last one's Domain wins; if the query
                    // throws, the scan goes on with the domain name left empty.
                    _domainName = (System.String)mo.Properties["Domain"].Value;
                }
            }
            catch (Exception ex)
            {
            }
            finally
            {
                // Searcher and collection are disposed whether or not the WMI query succeeded.
                if (mos != null)
                    mos.Dispose();

                if (moc != null)
                    moc.Dispose();
            }

            // Level 100 returns only platform id and name; null server and domain query the local
            // machine and its primary domain, and MAX_PREFERRED_LENGTH (-1) lets the API allocate
            // whatever buffer it needs.
            try
            {
                //NetServerEnum should be called out as follows
                int retVal = NetServerEnum(null, 100, ref pBuf, MAX_PREFERRED_LENGTH,
                    out dwEntriesRead, out dwTotalEntries, dwServerType, null, out dwResumeHandle);
                
                //After the NetServerEnum method returns, the ptrInfo variable points to an array of
                // SERVER_INFO_100 structure.
                if (retVal == 0)
                {
                    _SERVER_INFO_100[] serversInfo = new _SERVER_INFO_100[dwEntriesRead];

                    for (int i = 0; i < dwEntriesRead; i++)
                    {
                        // Entries sit back to back, so entry i starts i struct sizes past pBuf;
                        // with an 8-byte pointer the struct is 16 bytes (4-byte id, 4 padding,
                        // pointer), putting entry 2 at offset 32.
                        temp = new IntPtr(pBuf.ToInt64() + i * dwTotalStructSize);
                        serversInfo[i] = (_SERVER_INFO_100)Marshal.PtrToStructure(temp, typeof(_SERVER_INFO_100));
                    }

                    // Tree nodes must be changed on the UI thread, so the result is handed over
                    // with Invoke, which waits for ScanComplete to finish; the names are already
                    // managed strings by this point.
                    this.Invoke(_onScanComplete, _domainName, serversInfo);
                }
                else if (retVal == 6118)
                {
                    MessageBox.Show(this, "Unable to browse Network. Make sure that computer is connected with the network and network services are running.", "Unable to Browse", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
            }
            finally
            {
                // Runs on every path, including failures where pBuf was never set and is still
                // zero.
                NetApiBufferFree(pBuf);
            }
        }
    }
}

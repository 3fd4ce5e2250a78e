/*
 * Checks that the domain browser control, once the network node is expanded, lists only this
 * machine and raises ServerNodeSelected with its name when the node is selected. The scan answers
 * asynchronously, so the test pumps messages until machines appear or 30 seconds pass.
 */
using System;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using Alachisoft.NCControls.DomainBrowserCtrl;
using Xunit;

namespace Tests
{
    public class DomainBrowserCtrlTests
    {
        [Fact]
        public void ExpandingListsThisMachineAndSelectingItRaisesServerNodeSelected()
        {
            using (Form form = new Form())
            {
                DomainBrowserCtrl browser = new DomainBrowserCtrl();
                browser.Dock = DockStyle.Fill;
                string selected = null;
                browser.ServerNodeSelected += (sender, e) => selected = e.Node.Text;
                form.Controls.Add(browser);
                form.Show();

                // The tree view is the control's first child control.
                TreeView tree = (TreeView)browser.Controls[0];
                TreeNode network = tree.Nodes[0];
                network.Expand();
                // The scan runs on its own thread and hands the result back with Invoke: pump until the
                // placeholder has given way to the domain node and its machines.
                DateTime end = DateTime.Now.AddSeconds(30);
                // The loop ends when the network node's first child has children. If 30 seconds
                // pass first, the Assert.Single calls below fail instead of hanging.
                while (network.Nodes[0].Nodes.Count == 0 && DateTime.Now < end)
                {
                    Application.DoEvents();
                    Thread.Sleep(10);
                }

                // There must be exactly one domain node, with exactly one machine under it.
                TreeNode machine = (TreeNode)Assert.Single(((TreeNode)Assert.Single(network.Nodes)).Nodes);
                // The machine is listed under its host name in lower case.
                Assert.Equal(Dns.GetHostName().ToLower(), machine.Text);
                tree.SelectedNode = machine;
                // Setting SelectedNode raises the event at once, so the handler has already stored
                // the text.
                Assert.Equal(machine.Text, selected);
            }
        }
    }
}

/*
 * Checks the CommandBars wrapper as a WinForms form uses it. A File popup with two buttons is
 * built on the active menu bar and found again as a MenuStrip item. Update handlers must run when
 * the drop-down opens, and a click must raise Execute with the button's id.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using AxXtremeCommandBars;
using XtremeCommandBars;
using Xunit;

namespace Tests
{
    public class CommandBarsTests
    {
        [Fact]
        public void ClickingAMenuItemRaisesExecuteAndUpdateRulesApplyAsTheMenuOpens()
        {
            using (Form form = new Form())
            {
                AxCommandBars commandBars = new AxCommandBars();
                form.Controls.Add(commandBars);
                // The popup gets id 0. The buttons get 101 and 102, the ids the handlers tell them
                // apart by.
                CommandBarPopup file = (CommandBarPopup)commandBars.ActiveMenuBar.Controls.Add(XTPControlType.xtpControlPopup, 0, "&File");
                file.CommandBar.Controls.Add(XTPControlType.xtpControlButton, 101, "&Open");
                file.CommandBar.Controls.Add(XTPControlType.xtpControlButton, 102, "&Save");
                List<int> executed = new List<int>();
                commandBars.Execute += (sender, e) => executed.Add(e.control.Id);
                // Only Save, id 102, is disabled, and only when Update runs.
                commandBars.UpdateEvent += (sender, e) => { if (e.control.Id == 102) e.control.Enabled = false; };
                form.Show();

                ToolStripMenuItem fileItem = form.Controls.OfType<MenuStrip>().Single().Items.OfType<ToolStripMenuItem>().Single();
                ToolStripItem open = fileItem.DropDownItems.OfType<ToolStripMenuItem>().Single(item => item.Text == "&Open");
                ToolStripItem save = fileItem.DropDownItems.OfType<ToolStripMenuItem>().Single(item => item.Text == "&Save");
                Assert.True(save.Enabled);
                fileItem.ShowDropDown();
                // Save stays enabled until the drop-down opens, so Update must run when the menu
                // opens, not when the button is added.
                Assert.False(save.Enabled);

                open.PerformClick();
                // Only Open was clicked, so Execute must have fired exactly once, with 101.
                Assert.Equal(new[] { 101 }, executed);
            }
        }
    }
}

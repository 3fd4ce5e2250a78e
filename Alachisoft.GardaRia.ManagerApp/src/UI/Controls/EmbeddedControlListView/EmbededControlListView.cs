using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace Alachisoft.GardaRia.ManagerApp.UI.Controls.EmbeddedControlListView
{
    /// <summary>
    /// EmbededControlListView is a ListView control that hosts embedded controls in its sub items.
    /// </summary>
    internal class EmbededControlListView : ExtendedListView
    {
        #region Class Variables

        /// <summary>
        /// Always null here, so Dispose only forwards to the base class unless designer code adds
        /// components.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Default constructor
        /// </summary>
        public EmbededControlListView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // EmbededControlListView
            // 
            this.OwnerDraw  = true;
            this.Name = "EmbededControlListView";
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// sets the sub items control bounds .
        /// If you don't want your subclassed ListView to overdraw another type of control in its subitem cells, override this message handler.
        /// Otherwise, the event will continue through to its default message handler, just as if nothing happened.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnDrawSubItem(DrawListViewSubItemEventArgs e)
        {
            // Sub items that are not ExtendedListViewSubItem, or that have no control, fall back
            // to default drawing.
            ExtendedListViewSubItem eSubItem = e.SubItem as ExtendedListViewSubItem;

            if (eSubItem != null && eSubItem.Control != null)
            {
                Rectangle rectBounds = e.SubItem.Bounds;
                // The control is positioned, not painted, on each draw so it follows scrolling and
                // column resizing; width comes from the column rather than the sub item bounds,
                // with a one pixel inset that keeps grid lines visible.
                eSubItem.Control.Bounds = new Rectangle(rectBounds.X + 1, rectBounds.Y, Columns[e.ColumnIndex].Width - 1, rectBounds.Height - 1);
            }
            else
            {
                e.DrawDefault = true;
            }
        }

        /// <summary>
        /// if there's a need to overdraw another type of control in the listview header, simply override this message handler. 
        /// Otherwise, the event will continue through to its default message handler, just as if nothing happened.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnDrawColumnHeader(DrawListViewColumnHeaderEventArgs e)
        {
            // Headers are always drawn natively; override this to paint custom header content.
            e.DrawDefault = true;
        }

    }
}

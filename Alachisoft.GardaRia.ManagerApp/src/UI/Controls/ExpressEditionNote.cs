/*
 * Builds a user control whose only child is a bold, centered label docked to fill it, on a
 * blanched almond background.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;

namespace Alachisoft.GardaRia.ManagerApp.UI.Controls
{
    class ExpressEditionNote : UserControl
    {
        private Label label1;

        public ExpressEditionNote() : base() 
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.BlanchedAlmond;
            this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(150, 150);
            this.label1.TabIndex = 7;
            this.label1.Text = "label1";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ExpressEditionNote
            // 
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.Controls.Add(this.label1);
            this.Name = "ExpressEditionNote";
            this.ResumeLayout(false);
        }

        
    }
}

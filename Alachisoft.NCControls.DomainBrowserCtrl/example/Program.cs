using System;
using System.Windows.Forms;
using Alachisoft.NCControls.DomainBrowserCtrl;

/// <summary>
/// Example: the domain browser control on a form; prints the machine the user selects.
/// </summary>
static class Program
{
    [STAThread]
    static void Main()
    {
        DomainBrowserCtrl browser = new DomainBrowserCtrl();
        browser.Dock = DockStyle.Fill;
        browser.ServerNodeSelected += (sender, e) => Console.WriteLine(e.Node.Text);

        Form form = new Form();
        form.Text = "Domain Browser";
        form.Controls.Add(browser);
        Application.Run(form);
    }
}

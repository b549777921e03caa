/*
 * Fills the about dialog's title and labels from Program.ProductData and from the version of the
 * executing assembly.
 */
using System.Reflection;
using System.Windows.Forms;

namespace LorlaNo
{
    /// <summary>The product's name, version and maker.</summary>
    internal partial class AboutBox : Form
    {
        public AboutBox()
        {
            // This must run first, because it creates the labels that the next lines set.
            InitializeComponent();
            Text = "About " + Program.ProductData.ProductName;
            labelProductName.Text = Program.ProductData.ProductName;
            labelVersion.Text = "Version " + Assembly.GetExecutingAssembly().GetName().Version;
            labelCompanyName.Text = Program.ProductData.Manufactor;
        }
    }
}

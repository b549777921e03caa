using System;
using System.Windows.Forms;

namespace LorlaNo
{
    /// <summary>Settings: shows every setting of the program and saves those a user may change.</summary>
    internal partial class SettingsForm : Form
    {
        public SettingsForm()
        {
            InitializeComponent();
            propertyGrid1.SelectedObject = Properties.Settings.Default;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            Properties.Settings.Default.Save();
            Close();
        }

        /// <summary>The grid edits the settings in place; Cancel drops the edits not saved.</summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            Properties.Settings.Default.Reload();
            Close();
        }
    }
}

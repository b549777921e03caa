using System.Drawing;
using System.Windows.Forms;
using LorlaNo.ruterDataSetTableAdapters;

namespace LorlaNo
{
    partial class Files
    {
        private ruterDataSet ruterDataSet;
        private tip_fajlaTableAdapter tip_fajlaTableAdapter;
        private fajlTableAdapter fajlTableAdapter;
        private OpenFileDialog openFileDialog1;
        private TextBox txtPath, txtName, txtVersion;
        private ComboBox cmbType;
        private Button btnBrowse, btnOK, btnCancel;

        private void InitializeComponent()
        {
            ruterDataSet = new ruterDataSet();
            tip_fajlaTableAdapter = new tip_fajlaTableAdapter();
            fajlTableAdapter = new fajlTableAdapter();
            openFileDialog1 = new OpenFileDialog();
            txtPath = new TextBox { Name = "txtPath", Location = new Point(90, 12), Size = new Size(230, 20) };
            btnBrowse = new Button { Name = "btnBrowse", Text = "Browse...", Location = new Point(326, 10) };
            btnBrowse.Click += btnBrowse_Click;
            cmbType = new ComboBox { Name = "cmbType", Location = new Point(90, 38), Size = new Size(150, 21), DropDownStyle = ComboBoxStyle.DropDownList,
                DataSource = ruterDataSet.tip_fajla, DisplayMember = "NazivTipa", ValueMember = "idTipaFajla" };
            txtName = new TextBox { Name = "txtName", Location = new Point(90, 65), Size = new Size(230, 20) };
            txtVersion = new TextBox { Name = "txtVersion", Location = new Point(90, 91), Size = new Size(150, 20) };
            btnOK = new Button { Name = "btnOK", Text = "OK", Location = new Point(245, 125) };
            btnOK.Click += btnOK_Click;
            btnCancel = new Button { Name = "btnCancel", Text = "Cancel", Location = new Point(326, 125), DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { new Label { Text = "File:", Location = new Point(12, 15), AutoSize = true }, txtPath, btnBrowse,
                new Label { Text = "Type:", Location = new Point(12, 41), AutoSize = true }, cmbType,
                new Label { Text = "Name:", Location = new Point(12, 68), AutoSize = true }, txtName,
                new Label { Text = "Version:", Location = new Point(12, 94), AutoSize = true }, txtVersion, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ClientSize = new Size(413, 160);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            Text = "New file";
        }
    }
}

using System.Drawing;
using System.Windows.Forms;
using LorlaNo.ruterDataSetTableAdapters;

namespace LorlaNo
{
    partial class UploadGroupFile
    {
        private ruterDataSet ruterDataSet;
        private tip_fajlaTableAdapter tip_fajlaTableAdapter;
        private fajlTableAdapter fajlTableAdapter;
        private ruterTableAdapter ruterTableAdapter;
        private Label lblGroup;
        private ComboBox cmbType, cmbFile;
        private Button btnUpload, btnCancel;

        private void InitializeComponent()
        {
            ruterDataSet = new ruterDataSet();
            tip_fajlaTableAdapter = new tip_fajlaTableAdapter();
            fajlTableAdapter = new fajlTableAdapter();
            ruterTableAdapter = new ruterTableAdapter();
            lblGroup = new Label { Name = "lblGroup", Location = new Point(60, 15), AutoSize = true };
            cmbType = new ComboBox { Name = "cmbType", Location = new Point(60, 40), Size = new Size(150, 21), DropDownStyle = ComboBoxStyle.DropDownList,
                DataSource = ruterDataSet.tip_fajla, DisplayMember = "NazivTipa", ValueMember = "idTipaFajla" };
            cmbType.SelectedIndexChanged += cmbType_SelectedIndexChanged;
            cmbFile = new ComboBox { Name = "cmbFile", Location = new Point(60, 67), Size = new Size(260, 21), DropDownStyle = ComboBoxStyle.DropDownList,
                DataSource = ruterDataSet.fajl, DisplayMember = "nazivFajla", ValueMember = "idFajla" };
            btnUpload = new Button { Name = "btnUpload", Text = "Upload", Location = new Point(164, 102) };
            btnUpload.Click += btnUpload_Click;
            btnCancel = new Button { Name = "btnCancel", Text = "Cancel", Location = new Point(245, 102), DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { new Label { Text = "Group:", Location = new Point(12, 15), AutoSize = true }, lblGroup,
                new Label { Text = "Type:", Location = new Point(12, 43), AutoSize = true }, cmbType,
                new Label { Text = "File:", Location = new Point(12, 70), AutoSize = true }, cmbFile, btnUpload, btnCancel });
            AcceptButton = btnUpload;
            CancelButton = btnCancel;
            ClientSize = new Size(332, 137);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Upload file to group";
        }
    }
}

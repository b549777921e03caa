using System.Drawing;
using System.Windows.Forms;
using LorlaNo.ruterDataSetTableAdapters;

namespace LorlaNo
{
    partial class AddFileToUnitForm
    {
        private ruterDataSet ruterDataSet;
        private fajlTableAdapter fajlTableAdapter;
        private ruter_fajlTableAdapter ruter_fajlTableAdapter;
        private Label lblUnit;
        private ComboBox cmbFile;
        private Button btnOK, btnCancel;

        private void InitializeComponent()
        {
            ruterDataSet = new ruterDataSet();
            fajlTableAdapter = new fajlTableAdapter();
            ruter_fajlTableAdapter = new ruter_fajlTableAdapter();
            lblUnit = new Label { Name = "lblUnit", Location = new Point(60, 15), AutoSize = true };
            cmbFile = new ComboBox { Name = "cmbFile", Location = new Point(60, 40), Size = new Size(260, 21), DropDownStyle = ComboBoxStyle.DropDownList,
                DataSource = ruterDataSet.fajl, DisplayMember = "nazivFajla", ValueMember = "idFajla" };
            btnOK = new Button { Name = "btnOK", Text = "OK", Location = new Point(164, 75) };
            btnOK.Click += btnOK_Click;
            btnCancel = new Button { Name = "btnCancel", Text = "Cancel", Location = new Point(245, 75), DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { new Label { Text = "Unit:", Location = new Point(12, 15), AutoSize = true }, lblUnit,
                new Label { Text = "File:", Location = new Point(12, 43), AutoSize = true }, cmbFile, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ClientSize = new Size(332, 110);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
        }
    }
}

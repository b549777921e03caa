using System.Drawing;
using System.Windows.Forms;

namespace LorlaNo
{
    partial class ViewFileContent
    {
        private TextBox txtContent;

        private void InitializeComponent()
        {
            txtContent = new TextBox { Name = "txtContent", Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both,
                WordWrap = false, Font = new Font(FontFamily.GenericMonospace, 9) };
            Controls.Add(txtContent);
            ClientSize = new Size(600, 450);
        }
    }
}

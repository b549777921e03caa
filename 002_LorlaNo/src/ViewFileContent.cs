using System;
using System.Text;
using System.Windows.Forms;

namespace LorlaNo
{
    /// <summary>
    /// Shows a stored file's content: a configuration file (isConfig) as text, any other as hex
    /// bytes. The title names the file from its fajl row.
    /// </summary>
    public partial class ViewFileContent : Form
    {
        public ViewFileContent(byte[] content, bool isConfig, ruterDataSet.fajlDataTable table)
        {
            InitializeComponent();
            Text = table[0]["nazivFajla"] + " " + table[0].verzija;
            txtContent.Text = isConfig ? Encoding.UTF8.GetString(content) : BitConverter.ToString(content).Replace('-', ' ');
        }
    }
}

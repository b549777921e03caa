using System.Drawing;
using System.Windows.Forms;

namespace LorlaNo
{
    partial class AddCheck
    {
        private Label lblTarget;
        private TabControl tabChecks;
        private TabPage tabPing, tabSnmp, tabArp, tabSignal;
        private TextBox txtPackets, txtSize, txtPingTimeout, txtResponse, txtPingPeriod;
        private TextBox txtCommunity, txtOid, txtSnmpTimeout, txtAttempts, txtValue, txtCompare, txtPort, txtSnmpPeriod;
        private ComboBox cmbResultType, cmbCondition;
        private TextBox txtArpPeriod;
        private TextBox txtSignalTimeout, txtMinimum, txtSignalPeriod;
        private CheckBox chkEnabled;
        private Button btnOK, btnCancel;

        /// <summary>A page of the tab control; its Tag is the idTipaAkcije of its checks.</summary>
        private TabPage page(string text, long idTipaAkcije)
        {
            TabPage p = new TabPage(text) { Tag = idTipaAkcije };
            tabChecks.TabPages.Add(p);
            return p;
        }

        /// <summary>A labelled field on line 'line' of a page; its Tag names its column.</summary>
        private T field<T>(TabPage p, int line, string label, string column, T control) where T : Control
        {
            p.Controls.Add(new Label { Text = label, AutoSize = true, Location = new Point(8, 11 + line * 26) });
            control.Tag = column;
            control.Location = new Point(190, 8 + line * 26);
            control.Size = new Size(180, 20);
            p.Controls.Add(control);
            return control;
        }

        private TextBox text(TabPage p, int line, string label, string column, string value)
        {
            return field(p, line, label, column, new TextBox { Text = value });
        }

        private ComboBox combo(TabPage p, int line, string label, string column, params string[] items)
        {
            ComboBox c = field(p, line, label, column, new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList });
            c.Items.AddRange(items);
            c.SelectedIndex = 0;
            return c;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.lblTarget = new Label { AutoSize = true, Location = new Point(12, 12) };
            this.tabChecks = new TabControl { Location = new Point(12, 36), Size = new Size(400, 300) };

            this.tabPing = page("ICMP ping", 1);
            this.txtPackets = text(tabPing, 0, "Packets per check:", "brojPaketa", "1");
            this.txtSize = text(tabPing, 1, "Packet size (bytes):", "velicinaPaketa", "32");
            this.txtPingTimeout = text(tabPing, 2, "Timeout (ms):", "timeout", "1000");
            this.txtResponse = text(tabPing, 3, "Response time limit (ms):", "uslov_responseTime", "500");
            this.txtPingPeriod = text(tabPing, 4, "Check period (ms):", "periodProvere", "60000");

            this.tabSnmp = page("SNMP", 3);
            this.txtCommunity = text(tabSnmp, 0, "Community:", "commString", "public");
            this.txtOid = text(tabSnmp, 1, "OID:", "ojd", "");
            this.cmbResultType = combo(tabSnmp, 2, "Result type:", "tipRezultata", "Number", "String");
            this.txtSnmpTimeout = text(tabSnmp, 3, "Timeout (ms):", "timeout", "2000");
            this.txtAttempts = text(tabSnmp, 4, "Attempts before failure:", "brojPokusaja", "3");
            this.cmbCondition = combo(tabSnmp, 5, "Passes when the result is:", "uslovZaProlaz", "equal", "not equal", "more", "less", "contain", "does not contain");
            this.txtValue = text(tabSnmp, 6, "Number to compare with:", "vrednostZaProlaz", "0");
            this.txtCompare = text(tabSnmp, 7, "Text to compare with:", "poredjenje", "");
            this.txtPort = text(tabSnmp, 8, "Port:", "port", "161");
            this.txtSnmpPeriod = text(tabSnmp, 9, "Check period (ms):", "periodProvere", "60000");

            this.tabArp = page("ARP ping", 2);
            this.txtArpPeriod = text(tabArp, 0, "Check period (ms):", "periodProvere", "60000");

            this.tabSignal = page("Signal level", 4);
            this.txtSignalTimeout = text(tabSignal, 0, "Timeout (ms):", "timeout", "5000");
            this.txtMinimum = text(tabSignal, 1, "Minimum signal (dBm):", "minimum", "-90");
            this.txtSignalPeriod = text(tabSignal, 2, "Check period (ms):", "periodProvere", "60000");

            this.chkEnabled = new CheckBox { Text = "Enabled", Checked = true, AutoSize = true, Location = new Point(12, 346) };
            this.btnOK = new Button { Text = "OK", Location = new Point(256, 342) };
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            this.btnCancel = new Button { Text = "Cancel", Location = new Point(337, 342) };
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);

            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(424, 377);
            this.Controls.AddRange(new Control[] { lblTarget, tabChecks, chkEnabled, btnOK, btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Add check";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

namespace LorlaNo
{
    partial class EditAlarms
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.txtGroupName = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.button2 = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.dgvAlarms = new System.Windows.Forms.DataGridView();
            this.txtIpAddress = new System.Windows.Forms.TextBox();
            this.txtUnitName = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.cmbAlarmType = new System.Windows.Forms.ComboBox();
            this.ruterTableAdapter = new LorlaNo.ruterDataSetTableAdapters.ruterTableAdapter();
            this.ruterDataSet = new LorlaNo.ruterDataSet();
            this.tipalarmaBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.tip_alarmaTableAdapter = new LorlaNo.ruterDataSetTableAdapters.tip_alarmaTableAdapter();
            this.alarm_akcijaTableAdapter1 = new LorlaNo.ruterDataSetTableAdapters.alarm_akcijaTableAdapter();
            ((System.ComponentModel.ISupportInitialize)(this.dgvAlarms)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ruterDataSet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tipalarmaBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // txtGroupName
            // 
            this.txtGroupName.Location = new System.Drawing.Point(112, 88);
            this.txtGroupName.Name = "txtGroupName";
            this.txtGroupName.Size = new System.Drawing.Size(225, 20);
            this.txtGroupName.TabIndex = 17;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(21, 91);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(68, 13);
            this.label3.TabIndex = 16;
            this.label3.Text = "Group name:";
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(101, 156);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 15;
            this.button2.Text = "Close";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(20, 156);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 14;
            this.button1.Text = "Search";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // dgvAlarms
            // 
            this.dgvAlarms.AllowUserToAddRows = false;
            this.dgvAlarms.AllowUserToDeleteRows = false;
            this.dgvAlarms.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvAlarms.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvAlarms.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvAlarms.Location = new System.Drawing.Point(16, 196);
            this.dgvAlarms.Name = "dgvAlarms";
            this.dgvAlarms.ReadOnly = true;
            this.dgvAlarms.RowHeadersVisible = false;
            this.dgvAlarms.Size = new System.Drawing.Size(775, 252);
            this.dgvAlarms.TabIndex = 13;
            this.dgvAlarms.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvAlarms_CellContentClick);
            this.dgvAlarms.CellFormatting += LorlaNo.MainForm.ComboText;
            // 
            // txtIpAddress
            // 
            this.txtIpAddress.Location = new System.Drawing.Point(112, 53);
            this.txtIpAddress.Name = "txtIpAddress";
            this.txtIpAddress.Size = new System.Drawing.Size(225, 20);
            this.txtIpAddress.TabIndex = 12;
            // 
            // txtUnitName
            // 
            this.txtUnitName.Location = new System.Drawing.Point(112, 18);
            this.txtUnitName.Name = "txtUnitName";
            this.txtUnitName.Size = new System.Drawing.Size(225, 20);
            this.txtUnitName.TabIndex = 11;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(21, 56);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(61, 13);
            this.label2.TabIndex = 10;
            this.label2.Text = "IP Address:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(21, 21);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(73, 13);
            this.label1.TabIndex = 9;
            this.label1.Text = "Device name:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(21, 126);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(59, 13);
            this.label4.TabIndex = 18;
            this.label4.Text = "Alarm type:";
            // 
            // cmbAlarmType
            // 
            this.cmbAlarmType.FormattingEnabled = true;
            this.cmbAlarmType.Items.AddRange(new object[] {
            "(Any)",
            "E-mail",
            "Sms",
            "Balloon notification",
            "System Event Viewer"});
            this.cmbAlarmType.Location = new System.Drawing.Point(112, 123);
            this.cmbAlarmType.Name = "cmbAlarmType";
            this.cmbAlarmType.Size = new System.Drawing.Size(225, 21);
            this.cmbAlarmType.TabIndex = 19;
            // 
            // ruterTableAdapter
            // 
            this.ruterTableAdapter.ClearBeforeFill = true;
            // 
            // ruterDataSet
            // 
            this.ruterDataSet.DataSetName = "ruterDataSet";
            this.ruterDataSet.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // tipalarmaBindingSource
            // 
            this.tipalarmaBindingSource.DataMember = "tip_alarma";
            this.tipalarmaBindingSource.DataSource = this.ruterDataSet;
            // 
            // tip_alarmaTableAdapter
            // 
            this.tip_alarmaTableAdapter.ClearBeforeFill = true;
            // 
            // alarm_akcijaTableAdapter1
            // 
            this.alarm_akcijaTableAdapter1.ClearBeforeFill = true;
            // 
            // EditAlarms
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(807, 460);
            this.ControlBox = false;
            this.Controls.Add(this.cmbAlarmType);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.txtGroupName);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.dgvAlarms);
            this.Controls.Add(this.txtIpAddress);
            this.Controls.Add(this.txtUnitName);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.MaximizeBox = false;
            this.Name = "EditAlarms";
            this.ShowIcon = false;
            this.Text = "Search Alarms";
            this.Load += new System.EventHandler(this.EditAlarms_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvAlarms)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ruterDataSet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tipalarmaBindingSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox txtGroupName;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.DataGridView dgvAlarms;
        private System.Windows.Forms.TextBox txtIpAddress;
        private System.Windows.Forms.TextBox txtUnitName;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox cmbAlarmType;
        private LorlaNo.ruterDataSetTableAdapters.ruterTableAdapter ruterTableAdapter;
        private ruterDataSet ruterDataSet;
        private System.Windows.Forms.BindingSource tipalarmaBindingSource;
        private LorlaNo.ruterDataSetTableAdapters.tip_alarmaTableAdapter tip_alarmaTableAdapter;
        private LorlaNo.ruterDataSetTableAdapters.alarm_akcijaTableAdapter alarm_akcijaTableAdapter1;
    }
}

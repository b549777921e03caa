/*
 * Searches alarm records joined to monitoring-group entries in a SQLite database and shows them in
 * a grid where each row can be edited or deleted. Both constructors load four lookup tables once.
 * The parameterized constructor and the Search button then each run a join query and rebuild the
 * grid, using those tables to show names in place of ids. Clicking Delete removes the alarm
 * through the table adapter. Clicking Edit opens EditSpecificAlarm modally and passes this form's
 * AlarmChanged subscribers on to it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.Windows.Forms;

namespace LorlaNo
{
    /// <summary>
    /// Klasa za radnju pretrage za postojecim alarmima
    /// </summary>
    public partial class EditAlarms : Form
    {
        /// <summary>
        /// Rows of grupa_monitoring, filled in the constructor; it is the data source of the "Group
        /// name" combo column, which turns idGrupe into nazivGrupe each time the grid is rebuilt.
        /// </summary>
        private DataTable tabelicaZaGrupe = null;

        /// <summary>
        /// Rows of ruter, shared by two combo columns: one shows naziv_rutera and the other shows
        /// ipAdresa for the same idRutera.
        /// </summary>
        private DataTable tabelicaZaRutere = null;

        /// <summary>
        /// Rows of tipakcije, used to show nazivAkcije for idTipaAkcije in the "Check type" column.
        /// </summary>
        private DataTable tabelicaZaTipAkcije = null;

        /// <summary>
        /// Rows of tip_alarma, used to show nazivAlarma for idTipaAlarma in the "Alarm type"
        /// column.
        /// </summary>
        private DataTable tabelicaZaTipAlarma = null;
        /// <summary>
        /// dogadjaj promene alarma,koji prosledjujemo roditelju
        /// </summary>
        public event EventHandler<AlarmChangedArgs> AlarmChanged;

        /// <summary>
        /// generisan konstruktor
        /// </summary>
        public EditAlarms()
        {
            // This constructor only fills the lookup tables and leaves the grid empty until Search
            // is pressed; the alarm type selection is set later, in EditAlarms_Load.
            InitializeComponent();

   
            // Each lookup query reuses the designer table adapter's connection, so all four tables
            // and later searches read the same database.
            String upit = "select * from grupa_monitoring";
            SQLiteDataAdapter a1 = new SQLiteDataAdapter (upit, ruterTableAdapter.Connection);
            
            tabelicaZaGrupe = new DataTable();
            a1.Fill(tabelicaZaGrupe);

            upit = "select * from ruter";
            a1 = new SQLiteDataAdapter (upit, ruterTableAdapter.Connection);
            
            tabelicaZaRutere = new DataTable();
            a1.Fill(tabelicaZaRutere);

            upit = "select * from tip_alarma";
            a1 = new SQLiteDataAdapter(upit, ruterTableAdapter.Connection);

            tabelicaZaTipAlarma = new DataTable();
            a1.Fill(tabelicaZaTipAlarma);

            upit = "select * from tipakcije";
            a1 = new SQLiteDataAdapter(upit, ruterTableAdapter.Connection);

            tabelicaZaTipAkcije = new DataTable();
            a1.Fill(tabelicaZaTipAkcije);
            
        }

        /// <summary>
        /// predefinisan konstruktor 
        /// </summary>
        /// <param name="ipAddress">string, IPAdresa rutera koji se trazi</param>
        /// <param name="unitName">string, naziv rutera koji se trazi</param>
        /// <param name="idGrupe2">int, id grupe selektovane u glavnoj formi</param>
        public EditAlarms(string ipAddress, string unitName, int idGrupe2)
        {
            // Fills the same lookup tables as the default constructor, then at once runs a search
            // for the given device and group so the form opens already populated.
            InitializeComponent();


            String upit = "select * from grupa_monitoring";
            SQLiteDataAdapter a1 = new SQLiteDataAdapter(upit, ruterTableAdapter.Connection);

            tabelicaZaGrupe = new DataTable();
            a1.Fill(tabelicaZaGrupe);

            upit = "select * from ruter";
            a1 = new SQLiteDataAdapter(upit, ruterTableAdapter.Connection);

            tabelicaZaRutere = new DataTable();
            a1.Fill(tabelicaZaRutere);

            upit = "select * from tip_alarma";
            a1 = new SQLiteDataAdapter(upit, ruterTableAdapter.Connection);

            tabelicaZaTipAlarma = new DataTable();
            a1.Fill(tabelicaZaTipAlarma);

            upit = "select * from tipakcije";
            a1 = new SQLiteDataAdapter(upit, ruterTableAdapter.Connection);

            tabelicaZaTipAkcije = new DataTable();
            // The selection must be set before the query is built, because the query reads
            // SelectedIndex; index 0, "(Any)", gives the filter "1,2,3,4".
            a1.Fill(tabelicaZaTipAkcije);

            //postavljanje default-nog indeksa
            cmbAlarmType.SelectedIndex = 0;

            //izvlacenje svih potrebnih redova
            upit = string.Format("select g.*,aa.idAlarma, aa.idTipaAlarma from alarm_akcija aa " +
                "inner join grupa_monitoring_ruter g on aa.idTipaAkcije = g.idTipaAkcije and aa.idAkcije = g.idAkcije " +
                "where idRutera in (select idRutera from ruter where ipAdresa like '%' || @ipAdresa || '%' " +
                "or naziv_rutera like '%' || @naziv || '%') and idGrupe = {0} and idTipaAlarma in ({1})",
                idGrupe2,cmbAlarmType.SelectedIndex == 0 ? "1,2,3,4" : cmbAlarmType.SelectedIndex.ToString());

            // The device matches if its ipAdresa contains ipAddress OR its naziv_rutera contains
            // unitName, and the group must equal idGrupe2 exactly. The Search button instead needs
            // both text matches and compares the group by name.
            SQLiteDataAdapter adapter = new SQLiteDataAdapter(upit, ruterTableAdapter.Connection);
            // Null arguments become empty strings, and '%' || '' || '%' is '%%', which matches any
            // non-null value. With ipAddress null and unitName "core", any device that has a
            // non-null IP address therefore passes the OR.
            adapter.SelectCommand.Parameters.AddWithValue("@ipAdresa", ipAddress ?? "");
            adapter.SelectCommand.Parameters.AddWithValue("@naziv", unitName ?? "");
            DataTable dt = new DataTable();

            adapter.Fill(dt);

            //generisanje svega potrebnog u grid view-u
            dgvAlarms.Columns.Clear();

            // Removing all columns first and then binding the new table ensures the combo and
            // button columns added below are not doubled on each rebuild.
            dgvAlarms.DataSource = dt;

            // A combo column with DisplayStyle Nothing draws no drop-down; it only looks up the
            // cell's id in its DataSource by ValueMember and shows the DisplayMember. For example,
            // idGrupe 3 shows the nazivGrupe of the grupa_monitoring row whose idGrupe is 3.
            DataGridViewComboBoxColumn dgvComboBox1 = new DataGridViewComboBoxColumn();
            dgvComboBox1.DataPropertyName = "idGrupe";

            dgvComboBox1.DataSource = tabelicaZaGrupe;
            dgvComboBox1.DisplayMember = "nazivGrupe";
            dgvComboBox1.ValueMember = "idGrupe";
            dgvComboBox1.Name = "idGrupe";
            dgvComboBox1.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
            dgvComboBox1.HeaderText = "Group name";

            DataGridViewComboBoxColumn dgvComboBox2 = new DataGridViewComboBoxColumn();
            dgvComboBox2.DataPropertyName = "idRutera";

            dgvComboBox2.DataSource = tabelicaZaRutere;
            dgvComboBox2.DisplayMember = "naziv_rutera";
            dgvComboBox2.ValueMember = "idRutera";
            dgvComboBox2.Name = "idRutera";
            dgvComboBox2.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
            dgvComboBox2.HeaderText = "Unit name";

            // This column has no Name, so the name lookups in dgvAlarms_CellContentClick cannot
            // reach it; it shows the IP address for the same idRutera that the column before it
            // shows as a name.
            DataGridViewComboBoxColumn dgvComboBox3 = new DataGridViewComboBoxColumn();
            dgvComboBox3.DataPropertyName = "idRutera";

            dgvComboBox3.DataSource = tabelicaZaRutere;
            dgvComboBox3.DisplayMember = "ipAdresa";
            dgvComboBox3.ValueMember = "idRutera";
            dgvComboBox3.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
            dgvComboBox3.HeaderText = "Unit IP Address";

            DataGridViewComboBoxColumn dgvComboBox4 = new DataGridViewComboBoxColumn();
            dgvComboBox4.DataPropertyName = "idTipaAkcije";

            dgvComboBox4.DataSource = tabelicaZaTipAkcije;
            dgvComboBox4.DisplayMember = "nazivAkcije";
            dgvComboBox4.ValueMember = "idTipaAkcije";
            dgvComboBox4.Name = "idTipaAkcije";
            dgvComboBox4.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
            dgvComboBox4.HeaderText = "Check type";

            DataGridViewComboBoxColumn dgvComboBox5 = new DataGridViewComboBoxColumn();
            dgvComboBox5.DataPropertyName = "idTipaAlarma";

            dgvComboBox5.DataSource = tabelicaZaTipAlarma;
            dgvComboBox5.DisplayMember = "nazivAlarma";
            dgvComboBox5.ValueMember = "idTipaAlarma";
            dgvComboBox5.Name = "idTipaAlarma";
            dgvComboBox5.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
            dgvComboBox5.HeaderText = "Alarm type";

            // Both button columns show fixed text on every row; dgvAlarms_CellContentClick tells
            // them apart by the Names "brisanje" and "edit".
            DataGridViewButtonColumn dgvbc = new DataGridViewButtonColumn();
            dgvbc.UseColumnTextForButtonValue = true;
            dgvbc.Name = "brisanje";
            dgvbc.Text = "Delete";

            DataGridViewButtonColumn dgvbc1 = new DataGridViewButtonColumn();
            dgvbc1.UseColumnTextForButtonValue = true;
            dgvbc1.Name = "edit";
            dgvbc1.Text = "Edit";

            dgvAlarms.Columns.Add(dgvComboBox1);
            dgvAlarms.Columns.Add(dgvComboBox2);
            dgvAlarms.Columns.Add(dgvComboBox3);
            dgvAlarms.Columns.Add(dgvComboBox4);
            dgvAlarms.Columns.Add(dgvComboBox5);
            // Edit is added before Delete, so it sits to the left of Delete.
            dgvAlarms.Columns.Add(dgvbc1);
            dgvAlarms.Columns.Add(dgvbc);

            // These hide columns by position, whatever columns happen to sit at indexes 0 through
            // 5 after binding and adding.
            dgvAlarms.Columns[0].Visible = false;
            dgvAlarms.Columns[1].Visible = false;
            dgvAlarms.Columns[2].Visible = false;
            dgvAlarms.Columns[3].Visible = false;
            dgvAlarms.Columns[4].Visible = false;
            dgvAlarms.Columns[5].Visible = false;
        }

        /// <summary>
        /// Selects "(Any)" as the default alarm type; in the default constructor this is the only
        /// place the combo box gets a selection.
        /// </summary>
        private void EditAlarms_Load(object sender, EventArgs e)
        {
            //defaultna vrednost u combo box-u za tip alarma na default (any)
            cmbAlarmType.SelectedIndex = 0;
        }

        /// <summary>
        /// dogadjaj nakon pritiska na dugme za search
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            // Each text box filters with a substring LIKE, and all three filters must match; an
            // empty box becomes '%%' and places no limit on non-null values. The alarm type index
            // is put directly into the IN list: "Sms" at index 2 gives "idTipaAlarma in (2)", and
            // "(Any)" gives "1,2,3,4".
            String upit = string.Format("select g.*,aa.idAlarma, aa.idTipaAlarma from alarm_akcija aa inner join grupa_monitoring_ruter g " +
                "on aa.idTipaAkcije = g.idTipaAkcije and aa.idAkcije = g.idAkcije " +
                "where idRutera in (select idRutera from ruter where ipAdresa like '%' || @ipAdresa || '%' and naziv_rutera " +
                "like '%' || @naziv || '%') and idGrupe in (select idGrupe from grupa_monitoring where nazivGrupe like '%' || @nazivGrupe || '%') and idTipaAlarma in ({0})",
                cmbAlarmType.SelectedIndex == 0 ? "1,2,3,4" : cmbAlarmType.SelectedIndex.ToString());

            SQLiteDataAdapter a1 = new SQLiteDataAdapter(upit, ruterTableAdapter.Connection);
            // The text values are bound as parameters, so only the alarm type list is formatted
            // into the SQL text.
            a1.SelectCommand.Parameters.AddWithValue("@ipAdresa", txtIpAddress.Text);
            a1.SelectCommand.Parameters.AddWithValue("@naziv", txtUnitName.Text);
            a1.SelectCommand.Parameters.AddWithValue("@nazivGrupe", txtGroupName.Text);
            DataTable dt = new DataTable();

            a1.Fill(dt);

            //generisanje svega potrebnog u grid view-u
            dgvAlarms.Columns.Clear();

            // The grid rebuild below repeats the constructor's steps, so the column layout is the
            // same after every search.
            dgvAlarms.DataSource = dt;

            DataGridViewComboBoxColumn dgvComboBox1 = new DataGridViewComboBoxColumn();
            dgvComboBox1.DataPropertyName = "idGrupe";

            dgvComboBox1.DataSource = tabelicaZaGrupe;
            dgvComboBox1.DisplayMember = "nazivGrupe";
            dgvComboBox1.ValueMember = "idGrupe";
            dgvComboBox1.Name = "idGrupe";
            dgvComboBox1.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
            dgvComboBox1.HeaderText = "Group name";

            DataGridViewComboBoxColumn dgvComboBox2 = new DataGridViewComboBoxColumn();
            dgvComboBox2.DataPropertyName = "idRutera";

            dgvComboBox2.DataSource = tabelicaZaRutere;
            dgvComboBox2.DisplayMember = "naziv_rutera";
            dgvComboBox2.ValueMember = "idRutera";
            dgvComboBox2.Name = "idRutera";
            dgvComboBox2.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
            dgvComboBox2.HeaderText = "Unit name";

            DataGridViewComboBoxColumn dgvComboBox3 = new DataGridViewComboBoxColumn();
            dgvComboBox3.DataPropertyName = "idRutera";

            dgvComboBox3.DataSource = tabelicaZaRutere;
            dgvComboBox3.DisplayMember = "ipAdresa";
            dgvComboBox3.ValueMember = "idRutera";
            dgvComboBox3.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
            dgvComboBox3.HeaderText = "Unit IP Address";

            DataGridViewComboBoxColumn dgvComboBox4 = new DataGridViewComboBoxColumn();
            dgvComboBox4.DataPropertyName = "idTipaAkcije";

            dgvComboBox4.DataSource = tabelicaZaTipAkcije;
            dgvComboBox4.DisplayMember = "nazivAkcije";
            dgvComboBox4.ValueMember = "idTipaAkcije";
            dgvComboBox4.Name = "idTipaAkcije";
            dgvComboBox4.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
            dgvComboBox4.HeaderText = "Check type";

            DataGridViewComboBoxColumn dgvComboBox5 = new DataGridViewComboBoxColumn();
            dgvComboBox5.DataPropertyName = "idTipaAlarma";

            dgvComboBox5.DataSource = tabelicaZaTipAlarma;
            dgvComboBox5.DisplayMember = "nazivAlarma";
            dgvComboBox5.ValueMember = "idTipaAlarma";
            dgvComboBox5.Name = "idTipaAlarma";
            dgvComboBox5.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
            dgvComboBox5.HeaderText = "Alarm type";

            DataGridViewButtonColumn dgvbc = new DataGridViewButtonColumn();
            dgvbc.UseColumnTextForButtonValue = true;
            dgvbc.Name = "brisanje";
            dgvbc.Text = "Delete";

            DataGridViewButtonColumn dgvbc1 = new DataGridViewButtonColumn();
            dgvbc1.UseColumnTextForButtonValue = true;
            dgvbc1.Name = "edit";
            dgvbc1.Text = "Edit";

            dgvAlarms.Columns.Add(dgvComboBox1);
            dgvAlarms.Columns.Add(dgvComboBox2);
            dgvAlarms.Columns.Add(dgvComboBox3);
            dgvAlarms.Columns.Add(dgvComboBox4);
            dgvAlarms.Columns.Add(dgvComboBox5);
            dgvAlarms.Columns.Add(dgvbc1);
            dgvAlarms.Columns.Add(dgvbc);

            dgvAlarms.Columns[0].Visible = false;
            dgvAlarms.Columns[1].Visible = false;
            dgvAlarms.Columns[2].Visible = false;
            dgvAlarms.Columns[3].Visible = false;
            dgvAlarms.Columns[4].Visible = false;
            dgvAlarms.Columns[5].Visible = false;
        }

        /// <summary>
        /// dogadjaj pritiska odredjene celije u grid view-u
        /// </summary>
        private void dgvAlarms_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Other cells, including the hidden data columns and the combo columns, fall through
            // both branches and do nothing.
            if (dgvAlarms.Columns[e.ColumnIndex].Name == "brisanje")
            {
                // The four keys are read from the bound row by column name and parsed from text,
                // so each of these cells must hold an integer. The adapter's Delete returns the
                // number of rows affected.
                if ( alarm_akcijaTableAdapter1.Delete(int.Parse(dgvAlarms["idTipaAkcije",e.RowIndex].Value.ToString()),
                    int.Parse(dgvAlarms["idAkcije", e.RowIndex].Value.ToString()),
                    int.Parse(dgvAlarms["idTipaAlarma", e.RowIndex].Value.ToString()),
                    int.Parse(dgvAlarms["idAlarma", e.RowIndex].Value.ToString())) == 1)
                {

                    // The grid row is removed only when exactly one database row was deleted, so
                    // the grid stays in step with the table; on 0 rows the row stays visible.
                    dgvAlarms.Rows.Remove(dgvAlarms.Rows[e.RowIndex]);

                }
            }
            else if (dgvAlarms.Columns[e.ColumnIndex].Name == "edit")
            {
                // The row's alarm type, alarm id and device id go to the detail form; it is modal,
                // so this handler waits until that form is closed.
                EditSpecificAlarm f1 = new EditSpecificAlarm(int.Parse(dgvAlarms["idTipaAlarma",e.RowIndex].Value.ToString()),
                    int.Parse(dgvAlarms["idAlarma", e.RowIndex].Value.ToString()),
                    int.Parse(dgvAlarms["idRutera", e.RowIndex].Value.ToString()));
                
                // Inside the class, AlarmChanged refers to the event's current delegate, so this
                // copies the subscribers present right now onto the new form. If nothing has
                // subscribed, the value is null and nothing is added.
                f1.AlarmChanged += AlarmChanged;
                f1.ShowDialog();
                
               
            }

        }

        /// <summary>
        /// dogadjaj pritiska na dugme za zatvaranje prozora
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            // Sets the result the caller of ShowDialog receives before closing, because the form
            // has no control box and this button is its normal exit.
            DialogResult = DialogResult.OK;
            this.Close();
        }

       
    }
}

/*
 * Starts the Windows Forms application and, before showing the main form, moves data from an older
 * data.dat SQLite file into the database reached through the generated table adapters. Main sets
 * the DataDirectory value to a folder named after the product under the common application data
 * folder, creates that folder and sends the log there. DatabasePatch then reads that value back.
 * It copies groups and routers from data.dat, renumbering group references through a dictionary,
 * and deletes the file.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using LorlaNo.Properties;
using System.IO;
using LorlaNo.ruterDataSetTableAdapters;
using System.Data.SQLite;

namespace LorlaNo
{
    static class Program
    {
        /// <summary>
        /// Sadrži informacije o proizvodu.
        /// </summary>
        public static ProductData ProductData =
            ProductData.GetProduct(Properties.Settings.Default.made);
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // common application data folder
            string shareFolder;

            shareFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), Application.ProductName);
            // Must come before DatabasePatch, which reads this value back and whose connection
            // string resolves |DataDirectory| through it.
            AppDomain.CurrentDomain.SetData("DataDirectory", shareFolder);
            TextFile.createDir(shareFolder);
            TextFile.logFolder = shareFolder;

            TextFile.debugWrite("Application start");

            DatabasePatch();
            Application.Run(new MainForm());
        }

        private static void DatabasePatch()
        {
            string shareFolder = AppDomain.CurrentDomain.GetData("DataDirectory").ToString();
            string file = Path.Combine(shareFolder, "data.dat");

            // Without data.dat nothing happens, and the file is deleted at the end, so the patch
            // runs once.
            if (File.Exists(file))
            {
                SQLiteConnection sqccn = new SQLiteConnection("Data Source=|DataDirectory|\\data.dat");
                SQLiteDataAdapter sdap = new SQLiteDataAdapter("SELECT * FROM GRUPA_MONITORING", sqccn);
                ruterDataSet.grupa_monitoringDataTable dtGm = new ruterDataSet.grupa_monitoringDataTable();
                sdap.Fill(dtGm);

                Dictionary<long, long> dictionary = new Dictionary<long, long>();
                foreach (ruterDataSet.grupa_monitoringRow mr in dtGm)
                {
                    // Numbers groups 1, 2, 3 in read order, e.g. old ids 7, 12, 30 map to 1, 2, 3.
                    // A duplicate idGrupe throws.
                    dictionary.Add(mr.idGrupe, dictionary.Count + 1);
                }

                foreach (ruterDataSet.grupa_monitoringRow mr in dtGm)
                {
                    // -1 means no parent and is kept. Any other parent missing from the map
                    // throws.
                    if (mr.idParnet != -1) mr.idParnet = dictionary[mr.idParnet];
                    // Resetting the row state and then marking it added makes Update insert every
                    // row.
                    mr.AcceptChanges(); mr.SetAdded();
                }

                // The join gives each router its group id from ruter_grupa.
                sdap = new SQLiteDataAdapter("SELECT ruter.*, ruter_grupa.idgrupe FROM ruter, ruter_grupa where ruter.idrutera=ruter_grupa.idrutera", sqccn);
                ruterDataSet.ruterDataTable dtR = new ruterDataSet.ruterDataTable();
                sdap.Fill(dtR);

                foreach (ruterDataSet.ruterRow rr in dtR)
                {
                    rr.idGrupe = dictionary[rr.idGrupe];
                    rr.AcceptChanges(); rr.SetAdded();
                }
                grupa_monitoringTableAdapter grup = new grupa_monitoringTableAdapter();
                grup.Delete(1);
                grup.Update(dtGm);
                ruterTableAdapter routers = new ruterTableAdapter();
                routers.Update(dtR);
                routers.Dispose();
                grup.Dispose();
                // If any step above throws, the file remains and the patch runs again at the next
                // start.
                File.Delete(file);
            }
        }
    }
}

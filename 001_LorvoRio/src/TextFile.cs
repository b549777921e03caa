using System;
using System.Linq;
using System.IO;
using System.Data.SQLite;

namespace LorvoRio
{
    public class TextFile
    {
        public TextFile()
        {

        }

        public static bool enabledLogging = true;
        public static string logFolder = @"C:\USSDServerLog";

        /// <summary>
        /// Appends one line to a per-day file named Log plus yyyyMMdd plus .txt under logFolder.
        /// Failures go to the console and are never thrown. The folder must already exist, since
        /// createDir is the method that creates it.
        /// </summary>
        public static void debugWrite(string txt)
        {
            try
            {
                if (enabledLogging)
                {
                    string logovi = TextFile.logFolder + @"\Log";
                    FileStream fs = new FileStream(logovi + getDate() + ".txt", FileMode.Append, FileAccess.Write);
                    StreamWriter sw = new StreamWriter(fs);
                    // The time of day is written directly before the text with no separator.
                    sw.WriteLine(DateTime.Now.TimeOfDay.ToString() + txt);
                    sw.Close();
                    fs.Close();
                }
            }
            catch(Exception e)
            {
                Console.WriteLine(e);
            }
        }

        public static string getDate()
        {
            DateTime dt = DateTime.Now;
            // Month and day are zero-padded to two digits, so month 3 and day 5 give "0305" after
            // the year.
            return dt.Year + (dt.Month < 10 ? "0"+dt.Month : ""+dt.Month) + (dt.Day < 10 ? "0"+dt.Day : ""+dt.Day);
        }

        public static void createDir(string path)
        {
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
        }
    }
}

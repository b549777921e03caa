/*
 * Starts the program as a Windows service. Main points the DataDirectory setting and TextFile at a
 * folder under the common application data directory, creates that folder, then hands control to
 * ServiceBase.Run with a single MonitoringService.
 */
using System;
using System.ServiceProcess;
using LorvoRio.PING;
using LorvoRio.DO;
using LorvoRio.DBBR;
using LorvoRio.Konfiguracija;

namespace LorvoRio
{
    static class Program
    {

        /// <summary>
        /// Read by every ping loop at the top of each round; setting it to true ends each loop
        /// after its current round.
        /// </summary>
        public static bool AllStop = false;

        /// <summary>
        /// The shared queue that ping loops put LastInfo rows on. Main does not assign it, so it
        /// has to be set before any loop enqueues.
        /// </summary>
        public static DBQueue dbQueue;
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main()
        {

            string logFolder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) +  "\\Management and Monitoring" ;
            // Lets |DataDirectory| in connection strings resolve to this folder.
            AppDomain.CurrentDomain.SetData("DataDirectory",logFolder);
            TextFile.createDir(logFolder);
            TextFile.logFolder = logFolder;
            ServiceBase[] ServicesToRun;
            ServicesToRun = new ServiceBase[] 
			{ 
				new MonitoringService() 
			};
            ServiceBase.Run(ServicesToRun);
        }
    }
}

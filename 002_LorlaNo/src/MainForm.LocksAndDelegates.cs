using System;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;

namespace LorlaNo
{
    public partial class MainForm : Form
    {
        #region variables

        //create lock object for access to shared data (GUI)
        static ReaderWriterLock rwl = new ReaderWriterLock();
        /// <summary>
        /// Shared by every MainForm instance, since the field is static, so all forms serialize on
        /// the same lock.
        /// </summary>
        static Object thisLock = new Object();

        // Define a delegate that will be called asynchronously from the worker thread.
        public delegate void TraverseDelegat();

        // A delegate type for updating connection status text fields
        public delegate void FillInfoTextFields(RouterParams rp, bool success);
        // A delegate type for updating ruterDataSet
        public delegate void RefreshRuterDataSet();

        // A delegate type for updating lastRefreshedTextBox
        private delegate void SetTextAndColor(string text, Color color);
        #endregion
    }
}

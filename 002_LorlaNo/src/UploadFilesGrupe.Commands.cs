using System.Text;
using System.Windows.Forms;

namespace LorlaNo
{
    /// <summary>
    /// Runs one command on a unit: the credentials and the command line go with opcode 6,1, and
    /// the unit's answer is shown.
    /// </summary>
    internal partial class UploadFilesGrupe
    {
        const byte COMMAND = 6, EXECUTE = 1;

        public UploadFilesGrupe(ruterDataSet.ruterRow router)
        {
            this.router = router;
        }

        public void executeSpecificCommand(string command)
        {
            Communication comm = new Communication(router.ipAdresa);
            try
            {
                byte[] answer = comm.sendCommand(Encoding.ASCII.GetBytes(router.username + "\r" + router.password + "\r" + command + "\r"), COMMAND, EXECUTE, false);
                MessageBox.Show(Encoding.ASCII.GetString(answer), router.naziv_rutera, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            finally
            {
                comm.closeSocket();
            }
        }
    }
}

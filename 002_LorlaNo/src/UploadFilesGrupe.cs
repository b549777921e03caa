using System;
using System.Text;

namespace LorlaNo
{
    /// <summary>
    /// Talks to one unit over TCP 7878 (Communication). uploadFile, run on a worker thread, sends a
    /// stored file: a command with the credentials and the file's size, which the unit answers
    /// with ACK, then the bytes themselves, which it answers with its verdict. Progress and the
    /// verdict go to the unit's row of the UploadFrm.
    /// </summary>
    internal partial class UploadFilesGrupe
    {
        // Opcode 5,1 uploads firmware, 5,2 configuration.
        const byte UPLOAD = 5, FIRMWARE = 1, CONFIG = 2, ACK = 6;
        ruterDataSet.fajlRow file;
        string mode;
        ruterDataSet.ruterRow router;
        UploadFrm form;

        public UploadFilesGrupe(ruterDataSet.fajlRow file, string mode, ruterDataSet.ruterRow router, UploadFrm form)
        {
            this.file = file;
            this.mode = mode;
            this.router = router;
            this.form = form;
        }

        public void uploadFile()
        {
            int id = (int)router.idRutera;
            Communication comm = null;
            try
            {
                comm = new Communication(router.ipAdresa);
                byte[] content = file.sadrzaj_fajla;
                string header = router.username + "\r" + router.password + "\r" + content.Length + "\r";
                byte[] ack = comm.sendCommand(Encoding.ASCII.GetBytes(header), UPLOAD, mode == "firmware" ? FIRMWARE : CONFIG, true);
                if (ack.Length != 1 || ack[0] != ACK)
                    throw new Exception("The unit refused the upload");
                comm.UpdateProgress += (s, e) => form.progress(id, e);
                form.finished(id, Encoding.ASCII.GetString(comm.sendBytes(content)));
            }
            catch (Exception e)
            {
                form.finished(id, "Failed: " + e.Message);
            }
            finally
            {
                if (comm != null) comm.closeSocket();
            }
        }
    }
}

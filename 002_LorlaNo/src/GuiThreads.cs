/*
 * Blocks the calling thread three seconds, then has the form clear its toolstrip label.
 */
using System.Threading;

namespace LorlaNo
{
    class GuiThreads
    {
        private frmNewUnit fnu;
        public GuiThreads(frmNewUnit fnu) {
            this.fnu = fnu;
        }

        public void clearToolStripLabel() {
            Thread.Sleep(3000);
            fnu.clearToolstripLabel();
        }
    }
}

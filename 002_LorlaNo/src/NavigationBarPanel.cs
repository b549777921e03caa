/*
 * Draws a vertical strip of equal-height bands, one per entry in an ArrayList of integer codes,
 * and colours each band by its code. The list comes from the constructor or setArray, and nothing
 * is drawn until it holds at least one entry. Band height is recomputed from the panel's current
 * size on every paint.
 */
using System.Drawing;
using System.Collections;
using System.Windows.Forms;

namespace LorlaNo
{
    class NavigationBarPanel : Panel
    {
        /// <summary>
        /// Painting unboxes each entry to int, so any entry that is not a boxed int throws
        /// InvalidCastException.
        /// </summary>
        private ArrayList _indicatorArray;

        public NavigationBarPanel() { }
        public NavigationBarPanel(ArrayList l) { _indicatorArray = l; }

        // to account for rounding division issues, 
        // always take width and height from entire available pannel
        public PointF rectangleSize()
        {
            if (getRowCount() > 0)
            {
                PointF dim = getDimensions();
                // Float division lets the bands fill the panel exactly; for example, a height of
                // 100 with 3 entries gives bands 33.33 pixels tall.
                return new PointF(dim.X, getDimensions().Y / getRowCount());
            }
            return getDimensions();
        }

        public PointF getDimensions() { return new PointF(Width, Height); }

        public void setArray(ArrayList l) { _indicatorArray = l; }

        public bool isSet()
        {
            if (_indicatorArray != null && getRowCount() > 0) return true;
            return false;
        }
        public int getRowCount()
        {
            if(_indicatorArray != null)
                return _indicatorArray.Count;
            return 0;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            Graphics graphics = e.Graphics;

            if (isSet())
            {
                SolidBrush wb;
                wb = new SolidBrush(Color.White);//white brush
                Pen p = new Pen(Color.Black); //black pen

                for (int i = 0; i < this.getRowCount(); i++)
                {
                    // Codes outside 1, 0 and -3 to -1 match no case and keep the previous band's
                    // colour, or white for the first band.
                    switch ((int)(this._indicatorArray[i]))
                    {
                        //files OK
                        case 1:
                            wb.Color = Color.White;
                            break;
                        //intfOK
                        case 0:
                            wb.Color = Color.LightPink;
                            break;
                        //GS_NOT_OK
                        case -3:
                        case -2:
                        case -1:
                            wb.Color = Color.LightGray;
                            break;
                    }

                    p.Color = wb.Color;
                    graphics.FillRectangle(wb,
                        0,
                        i * rectangleSize().Y,
                        rectangleSize().X,
                        rectangleSize().Y);
                }
                p.Dispose();
                wb.Dispose();
            }
            graphics.Dispose();
        }
    }
}

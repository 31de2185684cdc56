/*
 * Draws a row of small markers on a status-bar label, one for each frame passed to it, coloured by
 * the frame's response flags. The constructor attaches handlers to GM's delegate fields. The ok,
 * error and port handlers move to the UI thread with BeginInvoke before they touch the marker
 * list. Each change ends in Invalidate, so drawing happens only in Paint. The row holds as many
 * markers as fit at 8 pixels each and starts over from the left once it is full.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Resources;
using System.Drawing;

namespace Logger
{
    class cProgressBar
    {
        private ToolStripStatusLabel toolStripProgressBar;
        private Control oOwner;

        List<cRamka> oObjectList = new List<cRamka>();
        
        private Rectangle oRectArea;

        /// <summary>
        /// A marker is 6 pixels wide with a 2-pixel gap, which gives the 8-pixel step used for
        /// iMaxRect and in Paint.
        /// </summary>
        const int iRectWidth = 6;
        const int iRectHeight = 15;
        const int iRectSpace = 2;

        int iMaxRect;

        public cProgressBar(ToolStripStatusLabel toolStripStatusLabel, Control oControl)
        {
            oOwner = oControl;
            this.toolStripProgressBar = toolStripStatusLabel;
            toolStripProgressBar.Paint += Paint;

            GM.delPortCableUSBConnected += PortStatusChanged;
            GM.delCableUSBDisconnected += PortStatusChanged;

            GM.delResponseOk += ResponseOk;
            GM.delResponseError += ResponseError;

            GM.delFormOdczytProgressBar += FormOdczytProgressBar;

            oRectArea = toolStripProgressBar.ContentRectangle;
            // The width is read once here, so later resizes of the label do not change the
            // capacity; a 100-pixel content area fits 12 markers.
            iMaxRect = oRectArea.Width / 8;
        }

        public void PortStatusChanged()
        {
            // When called off the UI thread, the call is re-posted to the owner's thread and this
            // invocation stops, so the list only changes on the UI thread.
            if (oOwner.InvokeRequired)
            {
                oOwner.BeginInvoke ((MethodInvoker) delegate { PortStatusChanged(); });
                return;
            }

            // On disconnect the markers are dropped; Paint also draws nothing while disconnected.
            if (GM.bInterfaceConnected == false)
                oObjectList.Clear();

            toolStripProgressBar.Invalidate();
        }

        public void SendCommand(cRamka oRamka)
        { }

        public void ResponseOk(cRamka oRamka)
        {
            if (oOwner.InvokeRequired)
            {
                oOwner.BeginInvoke((MethodInvoker)delegate { ResponseOk(oRamka); });
                return;
            }

            Add(oRamka);
        }

        public void ResponseError(cRamka oRamka)
        {
            if (oOwner.InvokeRequired)
            {
                oOwner.BeginInvoke((MethodInvoker)delegate { ResponseError(oRamka); });
                return;
            }

            Add(oRamka);
        }

        /// <summary>
        /// From this source, only frames whose command is f are shown.
        /// </summary>
        public void FormOdczytProgressBar(cRamka oRamka)
        {
            if (oRamka.sCommand == "f")
            {
                Add (oRamka);
            }
        }

        private void Add(cRamka oRamka)
        {
            // When the row is full it is emptied before the new frame is added, so the new marker
            // appears at the left edge.
            if (oObjectList.Count >= iMaxRect)
                oObjectList.Clear();

            oObjectList.Add(oRamka);

            toolStripProgressBar.Invalidate();
        }

        /// <summary>
        /// The list holds references to the frames, so each repaint shows their current flags.
        /// Frames with command s are drawn as circles, green when ok and red otherwise. Other
        /// frames are drawn as squares: yellow while neither flag is set, red on error, and green
        /// on ok; green is drawn last, so it covers red if both flags are set.
        /// </summary>
        private void Paint(object sender, PaintEventArgs e)
        {
            if (GM.bInterfaceConnected == false)
                return;

            Pen oRedPen = new Pen(Color.Brown);

            Brush oGreenBrush = new SolidBrush(Color.Green);
            Brush oRedBrush = new SolidBrush(Color.Red);
            Brush oOrangeBrush = new SolidBrush(Color.Yellow);

            // Centres the markers vertically; a 21-pixel-high area gives a top of 3.
            int iY = (oRectArea.Height - iRectHeight) / 2;

            Rectangle oRect = new Rectangle(0, iY, iRectWidth, iRectHeight);

            foreach (cRamka oRamka in oObjectList)
            {
                if (oRamka.sCommand == "s")
                {
                    if (oRamka.bResponse_Ok)
                        e.Graphics.FillEllipse (oGreenBrush, oRect);
                    else
                        e.Graphics.FillEllipse (oRedBrush, oRect);
                }
                else
                {
                    if (oRamka.bResponse_Ok == false && oRamka.bResponse_Error == false)
                        e.Graphics.FillRectangle (oOrangeBrush, oRect);

                    if (oRamka.bResponse_Error == true)
                        e.Graphics.FillRectangle (oRedBrush, oRect);

                    if (oRamka.bResponse_Ok == true)
                        e.Graphics.FillRectangle (oGreenBrush, oRect);
                }
                    
                oRect.X += 8;
            }

            oRedPen.Dispose();
            oGreenBrush.Dispose();
            oRedBrush.Dispose();
            oOrangeBrush.Dispose();
        }
    }

    class ReportPdf
    {
        public static void GeneratePdf()
        { }
    }
}

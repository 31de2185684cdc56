/*
 * Turns a logger's XML reply into a list of recorded files and keeps three WinForms controls in
 * step with it: a list of files, an info text box and a list of readings. Init must run first,
 * because every other method works through the controls it keeps in static fields. LoadData parses
 * each file element into a File whose readings come from a base64 block of big-endian 32-bit
 * values, fills oFiles and the file list, and then tries to restore the last selection. The
 * selection handler then shows the chosen file's info and readings, indexing oFiles by the list
 * box position, so both collections must keep one order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using System.Drawing.Imaging;
using System.Resources;

namespace Logger
{
    class Logi
    {
        #region Atrybuty

        /// <summary>
        /// Parsed files in the same order as the file list box items. Reset clears it, and so does
        /// each LoadData that gets past LoadXml, but GenerateData only appends.
        /// </summary>
        public static List< File> oFiles = new List< File>();

        private static ListBox oListBoxFiles;
        private static TextBox oTextBoxInfo;
        private static ListBox oListBoxData;
        /// <summary>
        /// Holds the last XML that loaded without error; GetData reads it again by file position.
        /// </summary>
        private static XmlDocument oXmlDocument = new XmlDocument();

        /// <summary>
        /// Position of the last selection in the file list, or -1 for none. LoadData and
        /// GenerateData try to reselect it after refilling the list, and GetData overwrites it with
        /// its argument.
        /// </summary>
        public static int iLastIndex = -1;
        #endregion Atrybuty
        /// <summary>
        /// Builds one sample file with fixed header values and 100 readings, appends it to oFiles
        /// and refills the file list. Unlike GetLogs, the time is advanced before it is stored, so
        /// with the 10 s step the first reading is 10 s after the start and the last is 1000 s
        /// after it, which also becomes the stop time.
        /// </summary>
        public static void GenerateData ()
        {
            File oFile = new File();

            oFile.sLoggerName = "Nazwa Loggera";
            oFile.sSerialNumber = "1223";
            oFile.oStartDateTime = new DateTime (2013, 2, 27, 13, 23, 18);
            oFile.oTimeSpan = new TimeSpan (0, 0, 0, 10);
            oFile.sStart = "b";
            oFile.sStop = "c";

            oFile.oLogs = new List<Log>();
            DateTime oTime = new DateTime (oFile.oStartDateTime.Ticks);

            Random Radek = new Random ();

            for (int i = 0; i < 100; i++)
            {
                Log oLog = new Log();
                oLog.iCount = i + 1;

                oTime += oFile.oTimeSpan;
                oLog.oDateTime = oTime;
                // Next(200, 300) yields 200 to 299, so each reading lies between 20.0 and 29.9.
                oLog.fSensor0 = Radek.Next (200, 300) / 10f;
                oFile.oLogs.Add (oLog);
            }
            oFile.oStopDateTime = oTime;

            oFiles.Add (oFile);

            oListBoxFiles.Items.Clear();
            oListBoxFiles.Items.AddRange (oFiles.ToArray());

            // Reselecting raises SelectedIndexChanged, which fills the info box and the readings
            // for that file; an index beyond the new list length is left unselected.
            if (iLastIndex < oListBoxFiles.Items.Count && iLastIndex != -1)
                oListBoxFiles.SelectedIndex = iLastIndex;
        }


        /// <summary>
        /// Must be called before any other member, because they dereference the stored controls; it
        /// also hooks the file list's selection change to the handler below.
        /// </summary>
        public static void Init (ListBox oListBoxFiles, TextBox oTextBoxInfo, ListBox oListBoxData)
        {
            Logi.oListBoxFiles = oListBoxFiles;
            oListBoxFiles.SelectedIndexChanged += new EventHandler (listBox_SelectedIndexChanged);
            Logi.oTextBoxInfo = oTextBoxInfo;
            Logi.oListBoxData = oListBoxData;
        }

        /// <summary>
        /// Clears the files and all three controls but keeps iLastIndex, so a later load still
        /// tries to reselect the old position.
        /// </summary>
        public static void Reset ()
        {
            oFiles.Clear();
            oListBoxFiles.Items.Clear();
            oListBoxData.Items.Clear();
            oTextBoxInfo.Clear();
        }

        /// <summary>
        /// Replaces the current files with those in an XML reply; null input is ignored. LoadXml
        /// runs before anything is cleared, so malformed XML leaves the previous files and controls
        /// as they were. Any later exception is swallowed: files parsed up to that point stay in
        /// oFiles, but the file list box is refilled only when every file element parsed.
        /// </summary>
        public static void LoadData (string sResponse)
        {
            if (sResponse == null)
              return;

            try
            {
                oXmlDocument.LoadXml (sResponse);

                oFiles.Clear();
                oListBoxFiles.Items.Clear();
                oListBoxData.Items.Clear();
                oTextBoxInfo.Clear();

                // Every file element anywhere in the document is taken, in document order.
                XmlNodeList oXmlNodeLists = oXmlDocument.GetElementsByTagName ("file");

                // Files are numbered from 1 in document order.
                int iNumber = 1;

                foreach (XmlNode oNode in oXmlNodeLists)
                {
                    File oFile = new File();

                    oFile.iCount = iNumber++;
                    // Logger name, serial number and alarm limits come from Global's parameters
                    // rather than from the file element, so every file in one reply gets the same
                    // values.
                    oFile.sLoggerName = Global.oLoggerName.oParametr.ToString();
                    oFile.sSerialNumber = Global.oSerialNumber.oParametr.ToString();
                    oFile.oStartDateTime = GetStartDateTime (oNode);
                    oFile.oTimeSpan = GetDuration (oNode);
                    oFile.fAlarmMax = GetValue (Global.oAlarmMax.oParametr.ToString());
                    oFile.fAlarmMin = GetValue (Global.oAlarmMin.oParametr.ToString());

                    oFile.oLogs = GetLogs (oNode, oFile.oStartDateTime, oFile.oTimeSpan);

                    // The stop time is the timestamp of the last reading; a file without readings
                    // gets its start time.
                    if (oFile.oLogs.Count > 0)
                    {
                        Log oLog = oFile.oLogs[oFile.oLogs.Count - 1];
                        oFile.oStopDateTime = oLog.oDateTime;
                    }
                    else
                        oFile.oStopDateTime = oFile.oStartDateTime;

                    oFiles.Add (oFile);

                    oFile.sStart = oNode.SelectSingleNode ("evStart").InnerText;
                    oFile.sStop = oNode.SelectSingleNode ("evStop").InnerText;

                    string sSensor = oNode.SelectSingleNode ("sensors").InnerText;

                    // sensors must hold an integer; otherwise Convert.ToInt32 throws and the rest
                    // of the load is abandoned by the catch below.
                    oFile.iSensors = Convert.ToInt32 (sSensor);
                }

                oListBoxFiles.Items.Clear();
                oListBoxFiles.Items.AddRange (oFiles.ToArray());

                if (iLastIndex < oListBoxFiles.Items.Count && iLastIndex != -1)
                    oListBoxFiles.SelectedIndex = iLastIndex;
            }
            catch
            { }
        }

        /// <summary>
        /// Stores the new selection and shows that file's info text and readings; the list box
        /// displays each Log through its ToString. Deselecting (-1) empties both views.
        /// </summary>
        private static void listBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            iLastIndex = oListBoxFiles.SelectedIndex;

            if (iLastIndex == -1)
            {
                oListBoxData.Items.Clear();
                oTextBoxInfo.Clear();
                return;
            }

            File oFile = oFiles[oListBoxFiles.SelectedIndex];

            oTextBoxInfo.Text = oFile.GetInfo();
            // Refresh repaints the text box at once instead of waiting for the message loop.
            oTextBoxInfo.Refresh();

            oListBoxData.Items.Clear();
            oListBoxData.Items.AddRange(oFile.oLogs.ToArray());
        }

        /// <summary>
        /// Parses with the current culture's number format. Null or unparseable text yields zero
        /// instead of an exception.
        /// </summary>
        private static decimal GetValue (string sValue)
        {
            try
            {
                decimal decimalValue = Convert.ToDecimal(sValue);
                return decimalValue;
            }
            catch
            { }

            return Decimal.Zero;
        }

        /// <summary>
        /// Reads the year, month, day, hour, min and sec children of the time element. A missing
        /// child throws NullReferenceException and an impossible date throws
        /// ArgumentOutOfRangeException; both are left to the caller.
        /// </summary>
        private static DateTime GetStartDateTime (XmlNode oFileNode)
        {
            XmlNode oTimeNode = oFileNode.SelectSingleNode("time");

            int iTime_Year = Convert.ToInt32(oTimeNode["year"].InnerText);
            int iTime_Month = Convert.ToInt32(oTimeNode["month"].InnerText);
            int iTime_Day = Convert.ToInt32(oTimeNode["day"].InnerText);
            int iTime_Hour = Convert.ToInt32(oTimeNode["hour"].InnerText);
            int iTime_Min = Convert.ToInt32(oTimeNode["min"].InnerText);
            int iTime_Sec = Convert.ToInt32(oTimeNode["sec"].InnerText);

            DateTime oStartDateTime = new DateTime(iTime_Year, iTime_Month, iTime_Day, iTime_Hour, iTime_Min, iTime_Sec);

            return oStartDateTime;
        }

        /// <summary>
        /// Builds the sampling interval from the days, hours, mins, secs and msecs children of
        /// duration; for example 0, 0, 1, 30, 250 gives 1 min 30.25 s.
        /// </summary>
        private static TimeSpan GetDuration(XmlNode oFileNode)
        {
            XmlNode oDurationNode = oFileNode["duration"];

            int iDuration_Days = Convert.ToInt32(oDurationNode["days"].InnerText);
            int iDuration_Hours = Convert.ToInt32(oDurationNode["hours"].InnerText);
            int iDuration_Mins = Convert.ToInt32(oDurationNode["mins"].InnerText);
            int iDuration_Secs = Convert.ToInt32(oDurationNode["secs"].InnerText);
            int iDuration_MSecs = Convert.ToInt32(oDurationNode["msecs"].InnerText);

            TimeSpan oTimeSpan = new TimeSpan(iDuration_Days, iDuration_Hours, iDuration_Mins, iDuration_Secs, iDuration_MSecs);

            return oTimeSpan;
        }

        /// <summary>
        /// Decodes the base64 data element into readings, one for every 4 bytes. Each group is
        /// big-endian and is reversed in place before BitConverter, which uses the machine's byte
        /// order, so this assumes a little-endian machine; bytes 00 00 61 A8 become 25000, stored
        /// as 25.0. The first reading carries the start time and each later one adds the interval.
        /// A length that is not a multiple of 4 makes Array.Reverse throw on the last group.
        /// </summary>
        static private List<Log> GetLogs(XmlNode oFileNode, DateTime oStartDateTime, TimeSpan oTimeSpan)
        {
            List<Log> oLogList = new List<Log>();

            DateTime oDateTime = new DateTime (oStartDateTime.Ticks);

            XmlNode oDataNode = oFileNode["data"];
            byte[] bytes = Convert.FromBase64String(oDataNode.InnerText);

            int iCount = 1;

            for (int i = 0; i < bytes.Length; i += 4)
            {
                Array.Reverse(bytes, i, 4);

                Int32 value = BitConverter.ToInt32(bytes, i);

                Log oLog = new Log();

                oLog.iCount = iCount++;
                oLog.oDateTime = oDateTime;
                oDateTime += oTimeSpan;

                oLog.fSensor0 = value / 1000.0f;

                oLogList.Add(oLog);
            }

            return oLogList;
        }

        /// <summary>
        /// Writes the readings of the iIndex-th file element of the last loaded XML as fixed-width
        /// text lines, after clearing both boxes. An out-of-range index makes the node list return
        /// null; the exception that follows is swallowed, leaving both boxes empty.
        /// </summary>
        public static void GetData(int iIndex, ListBox oListBoxData, ListBox oListBoxInfo)
        {
            iLastIndex = iIndex;

            oListBoxData.Items.Clear();
            oListBoxInfo.Items.Clear();

            try
            {
                XmlNodeList oXmlNodeLists = oXmlDocument.GetElementsByTagName("file");
                XmlNode oFileNode = oXmlNodeLists[iIndex];

                DateTime oStartDateTime = GetStartDateTime(oFileNode);

                XmlNode oDurationNode = oFileNode["duration"];

                int iDuration_Days = Convert.ToInt32(oDurationNode["days"].InnerText);
                int iDuration_Hours = Convert.ToInt32(oDurationNode["hours"].InnerText);
                int iDuration_Mins = Convert.ToInt32(oDurationNode["mins"].InnerText);
                int iDuration_Secs = Convert.ToInt32(oDurationNode["secs"].InnerText);
                int iDuration_MSecs = Convert.ToInt32(oDurationNode["msecs"].InnerText);

                TimeSpan oTimeSpan = GetDuration(oFileNode);

                XmlNode oDataNode = oFileNode["data"];
                byte[] bytes = Convert.FromBase64String(oDataNode.InnerText);

                string line;
                int iNum = 1;

                DateTime oDateTime = new DateTime (oStartDateTime.Ticks);
                // Each 4-byte group is handled as in GetLogs: it is reversed to machine order and
                // divided by 1000.
                for (int i = 0; i < bytes.Length; i += 4)
                {
                    Array.Reverse(bytes, i, 4);

                    Int32 value = BitConverter.ToInt32(bytes, i);

                    // Columns are the number (10 wide), the short date (14), the long time (19)
                    // and the value. The 0.## format drops trailing zeros, so 25000 prints as 25
                    // and 25500 prints as 25.5.
                    line = String.Format(
                        "{0, -10:d}{1,-14:d}{1,-19:T}{2,-10:0.##}",
                        iNum++, oDateTime, value / 1000.0f);

                    oListBoxData.Items.Add(line);

                    oDateTime = oDateTime.Add (oTimeSpan);
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Decodes base64 text as UTF-16 little-endian (Encoding.Unicode), not UTF-8; invalid
        /// base64 throws FormatException.
        /// </summary>
        public static string DecodeFrom64(string encodedData)
        {
            byte[] bytes = System.Convert.FromBase64String(encodedData);
            return System.Text.Encoding.Unicode.GetString(bytes);
        }
    }
}

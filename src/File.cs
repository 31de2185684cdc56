/*
 * Holds one recording's metadata together with its list of Log records, and turns them into
 * display text. GetInfo builds two lines from the start time, the duration from GetTimeSpan and
 * the record count, while ToString gives a one-line summary of index, start and count. Each label
 * passes through Tr before the values are appended.
 */
using System;
using System.Collections.Generic;

namespace Logger
{
    public class File
    {
        public int iCount;
       
        public string sLoggerName;
        public string sSerialNumber;
        public DateTime oStartDateTime;
        public DateTime oStopDateTime;
        public TimeSpan oTimeSpan;
        public int iSensors;
        public string sStart;
        public string sStop;
        public decimal fAlarmMax;
        public decimal fAlarmMin;

        public List <Log> oLogs = new List<Log>();
        
        public String GetTimeSpan()
        {
            // Days is the whole-day part and Hours is only 0 to 23, so a span of 1 day 2 h 3 min 4
            // s gives "1d:2h:3m:4s".
            return oTimeSpan.Days.ToString() + "d:" + oTimeSpan.Hours.ToString() + "h:" + oTimeSpan.Minutes.ToString() + "m:" + oTimeSpan.Seconds.ToString() + "s";
        }

        public override string ToString()
        {
            return Tr("Plik ") + iCount.ToString() + "  " + oStartDateTime.ToString() + "  " + oLogs.Count.ToString();
        }

        public String GetInfo()
        {
            string s = Tr("Start: ") + oStartDateTime.ToString() + "  " + Tr("Okres: ") + GetTimeSpan();
            string s1 = Tr("Liczba rekordów: ") + oLogs.Count;
            return s + System.Environment.NewLine + s1;
        }

        private string Tr(string sTekst)
        {
            return Translate.Tr(sTekst);
        }
    }
}

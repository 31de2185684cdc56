/*
 * Holds one measurement with two readings; ToString builds a fixed-width row, adding each reading
 * only when its flag is set.
 */
using System;

namespace Logger
{
    public class Log
    {
        public int iCount;
        public DateTime oDateTime;
        public bool bSensor0 = true;
        public bool bSensor1;
        public float fSensor0;
        public float fSensor1;

        public override string ToString()
        {
            // Argument 1 is used twice, first as the date and then as the time; iCount 7 prints as
            // "0007".
            string s =  string.Format("{0, -10:0000}{1,-14:d}{1,-19:T}", 
                            iCount, oDateTime);

            if (bSensor0) s += string.Format("{0,-10:0.00}", fSensor0);
            if (bSensor1) s += string.Format("{0,-10:0.00}", fSensor1);

            return s;
        }
    }
}

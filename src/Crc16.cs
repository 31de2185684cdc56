using System;

namespace Logger
{
    /// <summary>
    /// CRC-16/XMODEM: wielomian 0x1021, start 0, bez odbicia. Liczona po danych i dwóch bajtach
    /// CRC (starszy pierwszy) daje 0, co sprawdza cBlock.Check.
    /// </summary>
    static class cCrc16
    {
        public static UInt16 CalcCRC2(byte[] bytes, int iStart, int iLength)
        {
            UInt16 usCrc = 0;

            for (int i = iStart; i < iStart + iLength; i++)
            {
                usCrc ^= (UInt16)(bytes[i] << 8);

                for (int j = 0; j < 8; j++)
                {
                    if ((usCrc & 0x8000) != 0)
                        usCrc = (UInt16)((usCrc << 1) ^ 0x1021);
                    else
                        usCrc = (UInt16)(usCrc << 1);
                }
            }

            return usCrc;
        }

        // Do końca tablicy
        public static UInt16 CalcCRC2(byte[] bytes, int iStart)
        {
            return CalcCRC2(bytes, iStart, bytes.Length - iStart);
        }
    }
}

/*
 * Queues command frames for sending, splits their payloads into 133-byte blocks and checks
 * incoming blocks of the same shape. cRamka holds one command with its payload blocks, response
 * flags and callbacks. cSender keeps a locked queue of pending frames plus a short history.
 * PrepareBlock builds each block as a start byte 0x01, the block number, its complement, 128 data
 * bytes and a 16-bit CRC, and ends the sequence with a single 0x04 byte. cBlock collects received
 * bytes into one such block at a time, validates it with Check and joins the accepted payloads in
 * GetData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using System.Windows.Forms;

namespace Logger
{
    public delegate void Response(cRamka oRamka);

    /// <summary>
    /// One command frame. Its response flags decide the marker colour in cProgressBar, and
    /// ChangeParametr sets delResponseError.
    /// </summary>
    public class cRamka
    {
        public string sCommand;
        public string sDane;

        public int iRepeatCommand;
        public int iRepeatBlock;

        public bool bResponse_Ok;
        public bool bResponse_Error;
        
        public Response delResponseOk;
        public Response delResponseError;

        public Response delBlockAck;

        public string sStatus = "";

        public bool bBreak = false;

        public int iReadBlockCounter;
        public string sResponse;
        public StringBuilder sResponse2;

        public cRamka()
        { }

        /// <summary>
        /// A null or empty sData leaves cBlokList and sDane null, so such a command carries no
        /// blocks; otherwise the UTF-8 bytes are split by PrepareBlock.
        /// </summary>
        public cRamka(string sCommand, string sData)
        {
            this.sCommand = sCommand;

            if (sData != null && sData != "")
            {
                byte[] byteData = Encoding.UTF8.GetBytes (sData);
                cBlokList = cSender.PrepareBlock (byteData);

                sDane = sData;
            }
        }

        /// <summary>
        /// Always builds blocks; an empty array gives one zero-filled block and the end byte.
        /// </summary>
        public cRamka(string sCommand, byte[] bytes)
        {
            this.sCommand = sCommand;

            cBlokList = cSender.PrepareBlock (bytes);
        }

        public Queue<byte[]> cBlokList;
        public byte[] cBlok;
    }

    static class cSender
    {
        /// <summary>
        /// Pending frames, taken oldest first by Get_New_Command; every access goes through oLock.
        /// </summary>
        static Queue<cRamka> oCommandList = new Queue<cRamka>();

        /// <summary>
        /// Recent frames. Once it holds more than 20 it is emptied before the next add, so after
        /// any add its size is between 1 and 21.
        /// </summary>
        public static List<cRamka> oHistoryList = new List<cRamka>();

        static object oLock = new object();

        public static void Add_Command(string sCommand, string sData)
        {
            lock (oLock)
            {
                cRamka oRamka = new cRamka(sCommand, sData);

                oCommandList.Enqueue(oRamka);

                if (oHistoryList.Count > 20)
                    oHistoryList.Clear();

                oHistoryList.Add (oRamka);
            }
        }

        public static void Add_Command(cRamka oRamka)
        {
            lock (oLock)
            {
                oCommandList.Enqueue(oRamka);

                if (oHistoryList.Count > 20)
                    oHistoryList.Clear();

                oHistoryList.Add (oRamka);
            }
        }

        /// <summary>
        /// Returns the oldest pending frame, or null when the queue is empty.
        /// </summary>
        public static cRamka Get_New_Command()
        {
            lock (oLock)
            {
                if (oCommandList.Count != 0)
                    return oCommandList.Dequeue();
            }

            return null;
        }

        /// <summary>
        /// Drops only the pending frames; the history keeps them.
        /// </summary>
        public static void Delete_List()
        {
            lock (oLock)
            {
                oCommandList.Clear();
            }
        }

        /// <summary>
        /// Returns a copy taken under the lock, so callers can iterate it while other threads add
        /// commands.
        /// </summary>
        public static cRamka[] GetList()
        {
            lock (oLock)
            {
                return oHistoryList.ToArray();
            }
        }

        public static bool IsEmpty()
        {
            lock (oLock)
            {
                if (oCommandList.Count == 0)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Splits byteData into 133-byte blocks: 0x01, a block number starting at 1, 0xFF minus
        /// that number, 128 payload bytes padded with zeros, then the CRC of bytes 3 to 130, high
        /// byte first. The loop ends with the first block in which the data runs out, so 200 bytes
        /// give two blocks (128, then 72 plus 56 zeros), while exactly 128 bytes give a full block
        /// followed by an all-zero one. The byte counter wraps from 255 to 0.
        /// </summary>
        public static Queue<byte[]> PrepareBlock(byte[] byteData)
        {
            Queue<byte[]> oBlockList = new Queue<byte[]>();

            byte[] block;
            byte iBlockCount = 0;
            int j;

            bool bLast = false;

            int iLength = byteData.Length;

            System.Collections.IEnumerator oEnumerator = byteData.GetEnumerator();
            oEnumerator.Reset();

            do
            {
                j = 0;

                block = new byte[133];

                block[j++] = 0x01;

                iBlockCount++;
                block[j++] = iBlockCount;
                block[j++] = (byte)(0xff - iBlockCount);

                for (; j < 131; j++)
                {
                    if (oEnumerator.MoveNext() == true)
                        block[j] = (byte) oEnumerator.Current;
                    else
                    {
                        block[j] = 0x00;
                        bLast = true;
                    }
                }


                UInt16 usCrc2 = cCrc16.CalcCRC2(block, 3, 128);
                block[131] = (byte)(usCrc2 >> 8);
                block[132] = (byte)(usCrc2 & 0xff);

                oBlockList.Enqueue(block);
            }
            while (bLast == false);

            block = new byte[1];
            block[0] = 0x04;

            oBlockList.Enqueue (block);

            return oBlockList;
        }

        /// <summary>
        /// Sends one changed setting as a minimal XML document. Shallow copies of oNodeVar and of
        /// each ancestor up to the document are stacked, then rebuilt in a new document as a single
        /// chain from the root down to oNodeVar, and the innermost node gets sValue as its text.
        /// For example, name inside logger inside config, with sValue 5, gives
        /// &lt;config&gt;&lt;logger&gt;&lt;name&gt;5&lt;/name&gt;&lt;/logger&gt;&lt;/config&gt;. A
        /// null or document node leaves the stack empty, and Pop throws.
        /// </summary>
        public static void ChangeParametr (XmlNode oNodeVar, string sValue)
        {
            XmlNode oNode = oNodeVar;
            Stack<XmlNode> oStack = new Stack<XmlNode>();

            while (oNode != null && oNode.Name != "#document")
            {
                // CloneNode(false) copies the element and its attributes but not its children, so
                // siblings along the path are not sent.
                oStack.Push(oNode.CloneNode(false));
                oNode = oNode.ParentNode;
            }

            XmlDocument oXmlDocumentFrag = new XmlDocument();

            XmlNode oXmlNodeTop = oXmlDocumentFrag.ImportNode(oStack.Pop(), false);

            XmlNode oXmlNodeTopCopy = oXmlNodeTop;

            XmlNode oXmlNode;
            // A Stack enumerates from the top, so this walks from the root's child down to
            // oNodeVar, continuing the pop order.
            foreach (XmlNode oNode2 in oStack)
            {
                oXmlNode = oXmlDocumentFrag.ImportNode(oNode2, false);
                oXmlNodeTop.AppendChild(oXmlNode);
                oXmlNodeTop = oXmlNode;
            }

            oXmlNodeTop.InnerText = sValue;

            cRamka oRamka = new cRamka ("s", oXmlNodeTopCopy.OuterXml);

            oRamka.delResponseError = (oRamka2) =>
            {
                MessageBox.Show(Translate.Tr("Polecenie nie zostało wykonane"),
                    Translate.Tr("Uwaga!"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            };

            // The chain goes out as an s command that shows an error message on failure, followed
            // by an a command with no data.
            Add_Command(oRamka);
            Add_Command("a", "");
        }
    }

    static class cBlock
    {
        /// <summary>
        /// Buffer for the block being received. It stays null until Clear runs, so Clear must come
        /// before the first AddByte.
        /// </summary>
        static byte[] cBlok;

        static int iWriteIndex = 0;
        static bool bError = false;

        private static List<byte[]> oBlockList = new List<byte[]>();

        public static bool bACK = false;
        public static bool bNACK = false;
        public static bool bEND = false;
        /// <summary>
        /// Number expected for the next block. Clear sets it to 1 and each accepted block
        /// increments it, wrapping from 255 to 0.
        /// </summary>
        public static byte cBlockNumber = 0;

        /// <summary>
        /// A byte beyond position 133 sets bError, which makes every Check fail until Clear.
        /// </summary>
        public static void AddByte(byte cBajt)
        {
            if (iWriteIndex < cBlok.Length)
                cBlok[iWriteIndex++] = cBajt;
            else
                bError = true;
        }

        public static void Clear()
        {
            cBlok = new byte[133];
            iWriteIndex = 0;

            cBlockNumber = 1;

            oBlockList.Clear();
            bError = false;
        }

        /// <summary>
        /// Judges the bytes collected so far. It returns false while the block is incomplete or
        /// after an overflow, so the caller keeps reading; true means exactly one of bEND, bACK or
        /// bNACK is set. A lone 0x04 ends the transfer. A complete block that repeats the previous
        /// number gets ACK without being stored. It is stored with ACK when its number is the
        /// expected one, the number and complement sum to 255, and the CRC over bytes 3 onward is
        /// zero; any other complete block gets NACK and the buffer is reused.
        /// </summary>
        public static bool Check()
        {
            bACK = false;
            bNACK = false;
            bEND = false;

            if (bError == true)
                return false;

            if (iWriteIndex == 1)
                if (cBlok[0] == 0x04)
                {
                    bEND = true;
                    return true;
                }

            if (iWriteIndex != 133)
                return false;

            bNACK = true;

            iWriteIndex = 0;

            if (cBlok[0] != 0x01)
                return true;

            // Example: after block 4 is accepted cBlockNumber is 5, so a resent block 4 is
            // acknowledged again instead of being stored twice.
            if (cBlok[1] == (byte)(cBlockNumber - 1))
            {
                bNACK = false;
                bACK = true;
                return true;
            }

            if (cBlok[1] != 255 || cBlockNumber != 0x00)
                if (cBlok[1] != cBlockNumber)
                    return true;

            if (cBlok[1] + cBlok[2] != 255)
                return true; // NACK

            if (cCrc16.CalcCRC2(cBlok, 3) != 0)
                return true; // NACK

            oBlockList.Add(cBlok);

            cBlockNumber++;
            // A fresh array is needed because oBlockList keeps a reference to the stored one.
            cBlok = new byte[133];

            iWriteIndex = 0;

            bNACK = false;
            bACK = true;

            return true;
        }

        /// <summary>
        /// Joins bytes 3 to 130 of each accepted block, drops every byte below 32 (the zero
        /// padding, but also any tab or line break) and decodes the rest as UTF-8.
        /// </summary>
        public static string GetData()
        {
            List<byte> oList = new List<byte>();

            foreach (byte[] block in oBlockList)
            {
                for (int i = 3; i < 131; i++)
                {
                    byte bt = block[i];

                    if (bt < 32)
                        continue;

                    oList.Add(bt);
                }
            }

            return Encoding.UTF8.GetString (oList.ToArray());
        }

        /// <summary>
        /// Returns a new array holding a followed by b; neither input is changed.
        /// </summary>
        static byte[] Add(byte[] a, byte[] b)
        {
            System.Diagnostics.Debug.Assert(a != null);
            System.Diagnostics.Debug.Assert(b != null);

            byte[] c = new byte[a.Length + b.Length];

            System.Buffer.BlockCopy(a, 0, c, 0, a.Length);
            System.Buffer.BlockCopy(b, 0, c, a.Length, b.Length);

            return c;
        }
    }
}

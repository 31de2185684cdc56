// Stand-in for the temperature logger (stubs/, not part of the program).
//
// The real logger is a USB device. This console program takes its place on one end of a pty
// pair made by socat: it loads one XML file (the configuration and the sessions), answers the
// program's 'a' (configuration), 'f' (sessions) and 's' (set a parameter) in 133-byte blocks
// with CRC-16/XMODEM, ACK, NACK, EOT and CAN, and keeps set values in memory.
//
// Usage: mono LoggerStub.exe <pty path> <xml file>
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;

namespace LoggerStub
{
    public class cLogger
    {
        const byte SOH  = 0x01;
        const byte EOT  = 0x04;
        const byte ACK  = 0x06;
        const byte NACK = 0x15;
        const byte CAN  = 0x18;

        const int MAX_REPEAT = 10;

        private XmlElement oConfig;
        private XmlElement oFiles;

        // Two streams on the same pty: Mono's FileStream mixes its read and write buffers
        private Stream oIn;
        private Stream oOut;

        /// <summary>
        /// oXml: root holding the configuration element (its var elements) and the sessions
        /// element (its file elements).
        /// </summary>
        public cLogger(XmlDocument oXml, Stream oIn, Stream oOut)
        {
            this.oIn = oIn;
            this.oOut = oOut;
            oConfig = (XmlElement)oXml.DocumentElement.SelectSingleNode("*[var]");
            oFiles = (XmlElement)oXml.DocumentElement.SelectSingleNode("*[file]");
        }

        public static void Main(string[] args)
        {
            XmlDocument oXml = new XmlDocument();
            oXml.Load(args[1]);

            using (FileStream oIn = new FileStream(args[0], FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 1))
            using (FileStream oOut = new FileStream(args[0], FileMode.Open, FileAccess.Write, FileShare.ReadWrite, 1))
                new cLogger(oXml, oIn, oOut).Serve();
        }

        /// <summary>
        /// Answers commands until the port is closed.
        /// </summary>
        public void Serve()
        {
            try
            {
                while (HandleCommand()) { }
            }
            catch (IOException) { }
        }

        /// <summary>
        /// One command; false at the end of the stream.
        /// </summary>
        public bool HandleCommand()
        {
            int iCommand = oIn.ReadByte();

            if (iCommand == -1)
                return false;

            if (iCommand == 'a')
                Log("a", SendReply(oConfig.OuterXml));
            else
            if (iCommand == 'f')
                Log("f", SendReply(oFiles.OuterXml));
            else
            if (iCommand == 's')
            {
                string sData = Receive();
                bool bOk = sData != null && Set(sData);

                Write(bOk ? ACK : NACK);
                Log("s " + sData, bOk ? "ACK" : "NACK");
            }

            return true;
        }

        private static void Log(string sCommand, string sResult)
        {
            Console.WriteLine(DateTime.Now.ToString("HH:mm:ss") + "  " + sCommand + ": " + sResult);
        }

        /// <summary>
        /// Sends the text in blocks, each sent again on NACK; CAN from the program stops it.
        /// </summary>
        private string SendReply(string sText)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(sText);
            int iBlocks = (bytes.Length + 127) / 128;

            for (int iBlock = 0; iBlock < iBlocks; iBlock++)
            {
                byte[] cBlock = new byte[133];
                cBlock[0] = SOH;
                cBlock[1] = (byte)(iBlock + 1);
                cBlock[2] = (byte)(255 - cBlock[1]);
                Array.Copy(bytes, iBlock * 128, cBlock, 3, Math.Min(128, bytes.Length - iBlock * 128));

                ushort usCrc = Crc(cBlock, 3, 128);
                cBlock[131] = (byte)(usCrc >> 8);
                cBlock[132] = (byte)(usCrc & 0xff);

                for (int iRepeat = 0; ; iRepeat++)
                {
                    if (iRepeat > MAX_REPEAT)
                        return "too many NACKs";

                    oOut.Write(cBlock, 0, cBlock.Length);
                    oOut.Flush();

                    int iAnswer = oIn.ReadByte();
                    if (iAnswer == ACK) break;
                    if (iAnswer == CAN) return "cancelled at block " + (iBlock + 1);
                    if (iAnswer != NACK) return "no answer";
                }
            }

            Write(EOT);
            oIn.ReadByte();

            return iBlocks + " blocks";
        }

        /// <summary>
        /// Receives the program's blocks up to EOT; a bad block is NACKed, a repeated one ACKed
        /// and dropped. Returns the data without the zero padding, or null.
        /// </summary>
        private string Receive()
        {
            List<byte> oData = new List<byte>();
            byte cExpected = 1;

            while (true)
            {
                int iFirst = oIn.ReadByte();

                if (iFirst == EOT)
                {
                    Write(ACK);
                    return Encoding.UTF8.GetString(oData.ToArray()).TrimEnd('\0');
                }

                if (iFirst != SOH)
                    return null;

                byte[] cBlock = new byte[133];
                cBlock[0] = SOH;
                for (int i = 1; i < 133; i++)
                {
                    int iByte = oIn.ReadByte();
                    if (iByte == -1) return null;
                    cBlock[i] = (byte)iByte;
                }

                bool bGood = cBlock[1] + cBlock[2] == 255 && Crc(cBlock, 3, 130) == 0;

                if (bGood && cBlock[1] == cExpected)
                {
                    for (int i = 3; i < 131; i++) oData.Add(cBlock[i]);
                    cExpected++;
                    Write(ACK);
                }
                else
                if (bGood && cBlock[1] == (byte)(cExpected - 1))
                    Write(ACK);
                else
                    Write(NACK);
            }
        }

        /// <summary>
        /// Finds the var by the sent path (element names and name attributes) and puts each sent
        /// child element in place of its same-named child, sent text in place of the value text.
        /// False when no var has that path or it is locked.
        /// </summary>
        public bool Set(string sData)
        {
            XmlDocument oSetDocument = new XmlDocument();
            try { oSetDocument.LoadXml(sData); }
            catch (XmlException) { return false; }

            XmlElement oSent = oSetDocument.DocumentElement;
            XmlElement oTarget = oConfig;

            if (oSent.Name != oTarget.Name)
                return false;

            while (oTarget.Name != "var")
            {
                oSent = FirstElement(oSent);
                if (oSent == null) return false;

                oTarget = FindChild(oTarget, oSent);
                if (oTarget == null) return false;
            }

            XmlNode oLocked = oTarget.SelectSingleNode("prop[@name='locked']");
            if (oLocked != null && oLocked.InnerText == "t")
                return false;

            foreach (XmlNode oNode in oSent.ChildNodes)
            {
                if (oNode.NodeType == XmlNodeType.Element)
                {
                    XmlNode oNew = oConfig.OwnerDocument.ImportNode(oNode, true);
                    XmlNode oOld = oTarget[oNode.Name];

                    if (oOld != null) oTarget.ReplaceChild(oNew, oOld);
                    else oTarget.AppendChild(oNew);
                }
                else
                if (oNode.NodeType == XmlNodeType.Text)
                {
                    XmlNode oValue = oTarget.LastChild;

                    if (oValue != null && oValue.NodeType == XmlNodeType.Text) oValue.Value = oNode.Value;
                    else oTarget.AppendChild(oConfig.OwnerDocument.CreateTextNode(oNode.Value));
                }
            }

            return true;
        }

        private static XmlElement FirstElement(XmlNode oNode)
        {
            foreach (XmlNode oChild in oNode.ChildNodes)
                if (oChild.NodeType == XmlNodeType.Element) return (XmlElement)oChild;
            return null;
        }

        private static XmlElement FindChild(XmlElement oParent, XmlElement oSent)
        {
            foreach (XmlNode oChild in oParent.ChildNodes)
            {
                XmlElement oElement = oChild as XmlElement;
                if (oElement != null && oElement.Name == oSent.Name && oElement.GetAttribute("name") == oSent.GetAttribute("name"))
                    return oElement;
            }
            return null;
        }

        private void Write(byte cByte)
        {
            oOut.WriteByte(cByte);
            oOut.Flush();
        }

        /// <summary>
        /// CRC-16/XMODEM (polynomial 0x1021, start 0).
        /// </summary>
        private static ushort Crc(byte[] bytes, int iStart, int iLength)
        {
            int iCrc = 0;

            for (int i = iStart; i < iStart + iLength; i++)
            {
                iCrc ^= bytes[i] << 8;
                for (int j = 0; j < 8; j++)
                    iCrc = (iCrc & 0x8000) != 0 ? (iCrc << 1) ^ 0x1021 : iCrc << 1;
            }

            return (ushort)(iCrc & 0xffff);
        }
    }
}

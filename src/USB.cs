/*
 * Runs a background thread that owns the logger's serial port: it opens the port, polls cSender
 * for the next frame every 20 ms and carries each frame through one exchange at a time. Exchange
 * repeats a command when it times out, then reports the result through the frame's delegates and
 * through GM. Transfer sends the command letter and the frame's blocks, then reads either a single
 * answer byte or the logger's blocks. An IOException, UnauthorizedAccessException or
 * InvalidOperationException closes the port and drops the queued frames, and the next open is
 * tried a second later. oPort stays null until an open succeeds.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Threading;

namespace Logger
{
    /// <summary>
    /// Wątek obsługi portu USB loggera: otwiera port (co sekundę do skutku), pobiera ramki z
    /// cSender jedna po drugiej i wymienia je z loggerem blokami po 133 bajty (ACK, NACK, EOT, CAN).
    /// </summary>
    class cUSB
    {
        const byte SOH  = 0x01;
        const byte EOT  = 0x04;
        const byte ACK  = 0x06;
        const byte NACK = 0x15;
        const byte CAN  = 0x18;

        /// <summary>
        /// Used by both limits: command repeats after timeouts (counted in iRepeatCommand) and
        /// NACKs of outgoing blocks (counted in iRepeatBlock).
        /// </summary>
        const int MAX_REPEAT = 3;       // Max. liczba powtórzeń polecenia i bloków
        /// <summary>
        /// Applies to both reads and writes. If either runs out of time it raises TimeoutException,
        /// which Exchange counts as one command repeat.
        /// </summary>
        const int TIMEOUT    = 1000;    // Czas oczekiwania na odpowiedź [ms]

        enum E_Result { OK, ERROR, BREAK };

        private string     sPortName;
        private SerialPort oPort = null;

        public cUSB(string sPortName)
        {
            this.sPortName = sPortName;
        }

        public void Start()
        {
            Thread oThread = new Thread(Run);
            // A background thread, so its endless loop does not keep the process alive after the
            // window closes.
            oThread.IsBackground = true;
            oThread.Start();
        }

        private void Run()
        {
            while (true)
            {
                try
                {
                    // The port is opened here, inside the try, so a failed Open lands in the catch
                    // below and waits a second before the next try.
                    if (oPort == null)
                        Open();

                    cRamka oRamka = cSender.Get_New_Command();

                    if (oRamka == null)
                    {
                        // Zbędne bajty są kasowane; BytesToRead zgłasza też utratę portu
                        if (oPort.BytesToRead > 0)
                            oPort.DiscardInBuffer();

                        // Nothing is queued, so the queue is polled again after 20 ms.
                        Thread.Sleep(20);
                        continue;
                    }

                    // GM is told on this worker thread, before any byte is written.
                    GM.SendCommand(oRamka);
                    Exchange(oRamka);
                }
                catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is InvalidOperationException)
                {
                    // Closing also drops the queued frames, so after a reconnect the loop starts
                    // with an empty queue.
                    Close();
                    Thread.Sleep(1000);
                }
            }
        }

        public void Open()
        {
            SerialPort oSerialPort = new SerialPort(sPortName);
            oSerialPort.ReadTimeout  = TIMEOUT;
            oSerialPort.WriteTimeout = TIMEOUT;
            oSerialPort.Open();

            // Assigned only after Open succeeds, so a failed open leaves oPort null and Run tries
            // again.
            oPort = oSerialPort;
            GM.CableUSBConnected();
        }

        private void Close()
        {
            if (oPort != null)
            {
                try { oPort.Close(); }
                catch (IOException) { }
                oPort = null;
            }

            // Frames still queued are discarded together with the port.
            cSender.Delete_List();

            // Odłączenie zgłaszane raz, także przy pierwszej nieudanej próbie
            if (GM.eLoggerStatus != E_LoggerStatus.CABLE_USB_DISCONNECTED)
                GM.CableUSBDisconnected();
        }

        /// <summary>
        /// Jedno polecenie do końca: bez odpowiedzi w czasie polecenie idzie jeszcze raz
        /// (iRepeatCommand), po MAX_REPEAT powtórzeniach jest błędem. Przerwane (bBreak) nie daje
        /// ani OK, ani błędu.
        /// </summary>
        public void Exchange(cRamka oRamka)
        {
            E_Result eResult;

            while (true)
            {
                try
                {
                    // Only timeouts are repeated here. Any other exception leaves Exchange and
                    // reaches Run's catch, so neither result delegate runs.
                    eResult = Transfer(oRamka);
                    break;
                }
                catch (TimeoutException)
                {
                    oRamka.iRepeatCommand++;
                    eResult = E_Result.ERROR;

                    // If iRepeatCommand starts at 0, the first three timeouts call RepeatCommad
                    // and send again. The fourth raises it to 4, which is above MAX_REPEAT, and
                    // the result stays ERROR.
                    if (oRamka.iRepeatCommand > MAX_REPEAT)
                        break;

                    GM.RepeatCommad(oRamka);
                }
            }

            if (eResult == E_Result.OK)
            {
                // The flag is set before the frame's delegate and GM are called, so both already
                // see it.
                oRamka.bResponse_Ok = true;
                if (oRamka.delResponseOk != null) oRamka.delResponseOk(oRamka);
                GM.ResponseOk(oRamka);
            }
            else
            if (eResult == E_Result.ERROR)
            {
                oRamka.bResponse_Error = true;
                if (oRamka.delResponseError != null) oRamka.delResponseError(oRamka);
                GM.ResponseError(oRamka);
            }
        }

        private E_Result Transfer(cRamka oRamka)
        {
            // Bytes left over from an earlier exchange would otherwise be read as this command's
            // answer.
            oPort.DiscardInBuffer();
            // Only the first character of sCommand goes out, as a single byte.
            WriteByte((byte)oRamka.sCommand[0]);

            // Dane polecenia: bloki i na końcu sam EOT, każdy potwierdzany przez logger
            if (oRamka.cBlokList != null)
                foreach (byte[] cBlok in oRamka.cBlokList)
                {
                    // The current block is kept on the frame so delBlockAck can tell which block
                    // was acknowledged.
                    oRamka.cBlok = cBlok;

                    while (true)
                    {
                        oPort.Write(cBlok, 0, cBlok.Length);

                        int iAck = oPort.ReadByte();
                        if (iAck == ACK)
                        {
                            if (oRamka.delBlockAck != null) oRamka.delBlockAck(oRamka);
                            break;
                        }

                        if (iAck != NACK)
                            return E_Result.ERROR;

                        // iRepeatBlock is not reset for each block, so the NACK limit covers all
                        // blocks of the frame together.
                        oRamka.iRepeatBlock++;
                        if (oRamka.iRepeatBlock > MAX_REPEAT)
                            return E_Result.ERROR;
                    }
                }

            // Odpowiedź: ACK wykonane, NACK odmowa, SOH pierwszy blok danych loggera
            int iAnswer = oPort.ReadByte();

            if (iAnswer == ACK)
                return E_Result.OK;

            // A NACK here, or any byte other than ACK or SOH, ends the command as an error.
            if (iAnswer != SOH)
                return E_Result.ERROR;

            // Reset for each attempt, so a repeated command counts its blocks from zero again.
            cBlock.Clear();
            oRamka.iReadBlockCounter = 0;

            while (true)
            {
                cBlock.AddByte((byte)iAnswer);

                // Only SOH starts a full 133-byte block; any other byte is added on its own.
                if (iAnswer == SOH)
                    for (int i = 1; i < 133; i++)
                        cBlock.AddByte((byte)oPort.ReadByte());

                // The number is taken before Check. A number that differs after Check counts as a
                // new block; an unchanged one is a repeat.
                byte cBlockNumber = cBlock.cBlockNumber;
                bool bCheck = cBlock.Check();

                // A break is noticed only once a whole block has arrived, and before that block is
                // acknowledged.
                if (oRamka.bBreak)
                {
                    WriteByte(CAN);
                    return E_Result.BREAK;
                }

                if (bCheck && cBlock.bEND)
                {
                    WriteByte(ACK);
                    oRamka.sResponse = cBlock.GetData();
                    return E_Result.OK;
                }

                if (bCheck && cBlock.bACK)
                {
                    WriteByte(ACK);

                    // Powtórzony blok jest potwierdzany, ale nie liczony
                    if (cBlock.cBlockNumber != cBlockNumber)
                    {
                        oRamka.iReadBlockCounter++;
                        GM.ReadBlock(oRamka);
                    }
                }
                else
                    WriteByte(NACK);

                // A timeout here leaves Transfer, and Exchange then sends the whole command again
                // from its first byte.
                iAnswer = oPort.ReadByte();
            }
        }

        private void WriteByte(byte cBajt)
        {
            oPort.Write(new byte[] { cBajt }, 0, 1);
        }
    }
}

/*
 * Drives the USB worker two ways. One is through cSender's queue against the running program and
 * the LoggerStub logger the fixture starts. The other is through a cUSB of its own on a fresh
 * socat pty pair, where each test scripts the logger byte by byte. GM's delegates and status are
 * global, so handlers are removed in finally, and tests that disturb the logger call
 * ReadConfiguration to bring it back to READ_DATA for later tests.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Xml;
using Xunit;

namespace Logger.Tests
{
    /// <summary>
    /// The USB worker: against the stand-in through the program's queue, and against a scripted
    /// logger on a pty pair of its own.
    /// </summary>
    [Collection("Program")]
    public class WorkerTests
    {
        /// <summary>
        /// Protocol control bytes the scripted logger writes and expects.
        /// </summary>
        const byte SOH = 0x01, EOT = 0x04, ACK = 0x06, NACK = 0x15, CAN = 0x18;

        private cProgramFixture oProgram;

        public WorkerTests(cProgramFixture oProgram)
        {
            this.oProgram = oProgram;
        }

        [Fact]
        public void ConfigurationComesBackInFull()
        {
            cRamka oOk = null;
            // Only 'a' frames count, and the wait ends when the very frame queued here is
            // reported.
            GM.delegateResponseOk oHandler = (oRamka2) => { if (oRamka2.sCommand == "a") oOk = oRamka2; };
            GM.delResponseOk += oHandler;
            try
            {
                cRamka oRamka = new cRamka("a", "");
                cSender.Add_Command(oRamka);
                cProgramFixture.WaitFor(() => oOk == oRamka);

                XmlDocument oXml = new XmlDocument();
                oXml.LoadXml(oRamka.sResponse);
                Assert.Equal("config", oXml.DocumentElement.Name);
                // The answer from logger.xml holds 13 vars and came over more than five blocks.
                Assert.Equal(13, oXml.GetElementsByTagName("var").Count);
                Assert.True(oRamka.iReadBlockCounter > 5);
            }
            finally
            {
                GM.delResponseOk -= oHandler;
            }
        }

        [Fact]
        public void SetOfALockedVarIsRefused()
        {
            cRamka oError = null, oFrameError = null;
            GM.delegateResponseError oHandler = (oRamka2) => oError = oRamka2;
            GM.delResponseError += oHandler;
            try
            {
                cRamka oRamka = new cRamka("s", "<config><var name=\"Numer seryjny\" type=\"string\">X</var></config>");
                // Besides the global error delegate, the frame's own delegate must receive the
                // same frame.
                oRamka.delResponseError = (oRamka2) => oFrameError = oRamka2;
                cSender.Add_Command(oRamka);
                cProgramFixture.WaitFor(() => oError == oRamka);

                Assert.Same(oRamka, oFrameError);
                Assert.True(oRamka.bResponse_Error);
                Assert.False(oRamka.bResponse_Ok);
            }
            finally
            {
                GM.delResponseError -= oHandler;
                oProgram.ReadConfiguration();
            }
        }

        /// <summary>
        /// Opens a worker of its own on a new pty pair and runs the scripted logger beside one frame.
        /// </summary>
        private void Exchange(cRamka oRamka, Action<Stream, Stream> oLogger)
        {
            string sPeer, sUsb;
            Process oSocat = oProgram.StartPtyPair(out sPeer, out sUsb);
            try
            {
                cUSB oUSB = new cUSB(sUsb);
                oUSB.Open();
                // The connection reads the configuration; the shared cBlock is free after it
                cProgramFixture.WaitFor(() => GM.eLoggerStatus == E_LoggerStatus.READ_DATA);

                Exception oFault = null;
                // Two streams on the peer end, one per direction, each with a 1-byte buffer. Write
                // also flushes, so single bytes pass at once.
                using (FileStream oIn = new FileStream(sPeer, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 1))
                using (FileStream oOut = new FileStream(sPeer, FileMode.Open, FileAccess.Write, FileShare.ReadWrite, 1))
                {
                    // The script runs beside the blocking oUSB.Exchange. Its exceptions, failed
                    // asserts included, are kept in oFault and checked after the join, since a
                    // throw on another thread would not fail the test.
                    Thread oThread = new Thread(() => { try { oLogger(oIn, oOut); } catch (Exception e) { oFault = e; } });
                    oThread.IsBackground = true;
                    oThread.Start();

                    oUSB.Exchange(oRamka);
                    Assert.True(oThread.Join(5000));
                }
                Assert.Null(oFault);
            }
            finally
            {
                cProgramFixture.Stop(oSocat);
            }
        }

        /// <summary>
        /// ReadByte gives -1 at end of stream, which the cast turns into 0xFF, so a short read
        /// shows up as a mismatch.
        /// </summary>
        private static byte[] Read(Stream oIn, int iCount)
        {
            byte[] bytes = new byte[iCount];
            for (int i = 0; i < iCount; i++) bytes[i] = (byte)oIn.ReadByte();
            return bytes;
        }

        private static void Write(Stream oOut, params byte[] bytes)
        {
            oOut.Write(bytes, 0, bytes.Length);
            oOut.Flush();
        }

        [Fact]
        public void NackedBlockIsSentAgain()
        {
            cRamka oRamka = new cRamka("s", "<config><var name=\"Nazwa\">X</var></config>");

            Exchange(oRamka, (oIn, oOut) =>
            {
                Assert.Equal('s', oIn.ReadByte());
                // A block is 133 bytes on the wire. After the NACK the very same bytes must come
                // again, and this resend is counted once in iRepeatBlock.
                byte[] cFirst = Read(oIn, 133);
                Write(oOut, NACK);
                Assert.Equal(cFirst, Read(oIn, 133));
                Write(oOut, ACK);
                Assert.Equal(EOT, oIn.ReadByte());
                Write(oOut, ACK, ACK);
            });

            Assert.True(oRamka.bResponse_Ok);
            Assert.Equal(1, oRamka.iRepeatBlock);
        }

        [Fact]
        public void AnswerThatNeverComesIsAnErrorAfterTheRepeatsAndDisablesTheControls()
        {
            cRamka oRamka = new cRamka("f", "");
            int iCommands = 0;

            Exchange(oRamka, (oIn, oOut) =>
            {
                while (iCommands < 4 && oIn.ReadByte() == 'f') iCommands++;
            });

            try
            {
                Assert.True(oRamka.bResponse_Error);
                Assert.Equal(4, iCommands);
                Assert.Equal(E_LoggerStatus.LOGGER_NOT_RESPONDING, GM.eLoggerStatus);
                // Control state is read through Ui on the window's thread and polled, since the
                // window updates it apart from the status change.
                cProgramFixture.WaitFor(() => oProgram.Ui(() => !oProgram.oMainForm.menuItemReadSessions.Enabled
                    && !Global.oLoggerName.buttonChange.Enabled));
            }
            finally
            {
                oProgram.ReadConfiguration();
            }
            // This check sits outside finally: the controls come back once the configuration is
            // read again.
            Assert.True(oProgram.Ui(() => oProgram.oMainForm.menuItemReadSessions.Enabled && Global.oLoggerName.buttonChange.Enabled));
        }

        [Fact]
        public void BreakSendsCanAndDropsTheFrame()
        {
            cRamka oRamka = new cRamka("f", "");
            // With the break flag set, the first answer block is met with CAN instead of ACK, and
            // the frame reports neither outcome.
            oRamka.bBreak = true;
            int iAnswer = -1;

            Exchange(oRamka, (oIn, oOut) =>
            {
                Assert.Equal('f', oIn.ReadByte());
                Write(oOut, cSender.PrepareBlock(Encoding.ASCII.GetBytes("<files/>")).First());
                iAnswer = oIn.ReadByte();
            });

            Assert.Equal(CAN, iAnswer);
            Assert.False(oRamka.bResponse_Ok || oRamka.bResponse_Error);
        }

        [Fact]
        public void UnpluggedCableIsSeenAndPluggingInReadsTheConfigurationAgain()
        {
            // Unplug stops the fixture's socat, which removes its links. Plug then starts a new
            // pair with the same usb path and a new LoggerStub logger, so the worker reconnects
            // there and reads the configuration again.
            oProgram.Unplug();
            cProgramFixture.WaitFor(() => GM.eLoggerStatus == E_LoggerStatus.CABLE_USB_DISCONNECTED);
            // The window shows the status later, from its own thread
            cProgramFixture.WaitFor(() => oProgram.Ui(() => oProgram.oMainForm.toolStripStatusLabelStatus.Text) == "Kabel USB odłączony");
            Assert.False(GM.bInterfaceConnected);

            oProgram.Plug();
            cProgramFixture.WaitFor(() => GM.eLoggerStatus == E_LoggerStatus.READ_DATA);
            Assert.True(GM.bInterfaceConnected);
        }
    }
}

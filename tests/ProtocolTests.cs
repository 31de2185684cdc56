/*
 * Feeds blocks from cSender.PrepareBlock byte by byte into the static cBlock receiver, then checks
 * Check's flags after each block and the text GetData rebuilds. cBlock is shared static state, so
 * each test clears it first, and the Program collection places this class with the other tests
 * that use it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Xunit;

namespace Logger.Tests
{
    /// <summary>
    /// Blocks made by cSender.PrepareBlock as cBlock receives them.
    /// </summary>
    [Collection("Program")]
    public class ProtocolTests
    {
        private static void Feed(byte[] cBlok)
        {
            foreach (byte cBajt in cBlok) cBlock.AddByte(cBajt);
        }

        [Fact]
        public void TransferPassesCheckBlockByBlockAndGivesTheTextBack()
        {
            // The ł takes two UTF-8 bytes, so the text is 353 bytes. That makes three data blocks
            // of 128, 128 and 97 bytes plus an end block, hence the count of 4.
            string sText = "<config><var name=\"Interwał zapisu\">" + new string('x', 300) + "</var></config>";
            List<byte[]> oBlocks = cSender.PrepareBlock(Encoding.UTF8.GetBytes(sText)).ToList();

            cBlock.Clear();
            for (int i = 0; i < oBlocks.Count; i++)
            {
                Feed(oBlocks[i]);
                Assert.True(cBlock.Check());
                Assert.Equal(i == oBlocks.Count - 1, cBlock.bEND);
                Assert.Equal(i < oBlocks.Count - 1, cBlock.bACK);
            }

            Assert.Equal(4, oBlocks.Count);
            Assert.Equal(sText, cBlock.GetData());
        }

        [Fact]
        public void DamagedBlockIsNackedAndRepeatedBlockAckedButNotStored()
        {
            string sText = new string('a', 128) + "b";
            List<byte[]> oBlocks = cSender.PrepareBlock(Encoding.ASCII.GetBytes(sText)).ToList();
            byte[] cDamaged = (byte[])oBlocks[0].Clone();
            // The clone keeps block 0 intact for the resend. One flipped bit still gives a
            // complete block, which Check answers with bNACK.
            cDamaged[10] ^= 0x20;

            cBlock.Clear();
            Feed(cDamaged);
            Assert.True(cBlock.Check());
            Assert.True(cBlock.bNACK);

            Feed(oBlocks[0]);
            Assert.True(cBlock.Check() && cBlock.bACK);
            // The same block fed again is acked, yet GetData at the end holds the 128 a's only
            // once.
            Feed(oBlocks[0]);
            Assert.True(cBlock.Check() && cBlock.bACK);
            Feed(oBlocks[1]);
            Assert.True(cBlock.Check() && cBlock.bACK);
            Feed(oBlocks[2]);
            Assert.True(cBlock.Check() && cBlock.bEND);

            Assert.Equal(sText, cBlock.GetData());

            // Past block 255 the numbers wrap to 0; a repeated block 255 is still not stored
            sText = new string('c', 128 * 255) + "d";
            // 32641 bytes make 256 data blocks plus an end block, so the numbering wraps; only the
            // block at index 254 is fed twice.
            oBlocks = cSender.PrepareBlock(Encoding.ASCII.GetBytes(sText)).ToList();
            cBlock.Clear();
            for (int i = 0; i < oBlocks.Count; i++)
            {
                Feed(oBlocks[i]);
                Assert.True(cBlock.Check());
                if (i != 254) continue;
                Feed(oBlocks[i]);
                Assert.True(cBlock.Check() && cBlock.bACK);
            }
            Assert.True(cBlock.bEND);
            Assert.Equal(sText, cBlock.GetData());
        }
    }
}

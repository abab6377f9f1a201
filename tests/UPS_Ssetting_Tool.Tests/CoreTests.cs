using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using CODE;
using Privinix;
using Xunit;

namespace UPS_Ssetting_Tool.Tests
{
    /// <summary>
    /// The non-UI core: Jbus frames and CRC, the command queue of ManageClass, memory images and their files.
    /// </summary>
    public class CoreTests
    {
        /// <summary>
        /// A private field by name: get it, or set it when a value is given.
        /// </summary>
        static object Priv(object Obj, string Name, params object[] Args)
        {
            // Only instance fields declared on the runtime type are found. An unknown name leaves
            // F null and throws. When a value is given, the value read back is the one just set.
            FieldInfo F = Obj.GetType().GetField(Name, BindingFlags.NonPublic | BindingFlags.Instance);
            if (Args.Length == 1) F.SetValue(Obj, Args[0]);
            return F.GetValue(Obj);
        }

        /// <summary>
        /// AddCrc takes the array by ref and the result has two more bytes, so the caller must use
        /// the returned array, not its argument.
        /// </summary>
        static byte[] Crc(params byte[] Frame)
        {
            JbusTool.AddCrc(ref Frame);
            return Frame;
        }

        [Fact]
        public void CrcIsAddedLowByteFirstAndChecksReplies()
        {
            byte[] Frame = Crc(0xFF, 0x03, 0xE0, 0x90, 0x00, 0x10);
            // The two CRC bytes follow the six frame bytes, 0x66 before 0x35.
            Assert.Equal(new byte[] { 0xFF, 0x03, 0xE0, 0x90, 0x00, 0x10, 0x66, 0x35 }, Frame);
            Assert.True(JbusTool.DataCheck(Frame));
            // A single flipped bit in the data must fail the check.
            Frame[4] ^= 0x01;
            Assert.False(JbusTool.DataCheck(Frame));
            Assert.False(JbusTool.DataCheck(new byte[] { 0xFF, 0xFF })); // the CRC of nothing: too short to be a reply
        }

        /// <summary>
        /// A ManageClass with one queued command, in the stage that sends it.
        /// </summary>
        static ManageClass Queued(string Stage, Action<ManageClass> Add)
        {
            ManageClass Manage = new ManageClass();
            Add(Manage);
            // Setting the stage directly makes MakeSendByte frame the queued command as that stage
            // would, without running the exchange before it.
            Priv(Manage, "Stage", Stage);
            return Manage;
        }

        /// <summary>
        /// The anticipated reply length for a read of n registers is n * 2 + 5: address, function
        /// and count bytes, the data, and two CRC bytes. For 0x10 registers that is 37. Every write
        /// is answered by an 8-byte frame.
        /// </summary>
        [Theory]
        [InlineData("SendRead", false, new byte[] { 0xFF, 0x03, 0xE0, 0x90, 0x00, 0x10 }, 0x10 * 2 + 5)]
        [InlineData("SendWrite", false, new byte[] { 0xFF, 0x10, 0xE1, 0x00, 0x00, 0x02, 0x04, 0x12, 0x34, 0x56, 0x78 }, 8)] // MachineJbusMem
        [InlineData("SendWrite", true, new byte[] { 0xFF, 0x10, 0xE1, 0x00, 0x00, 0x02, 0x04, 0x9A, 0xBC, 0xDE, 0xF0 }, 8)] // InterFaceJbusMem
        [InlineData("SendWriteOne", false, new byte[] { 0xFF, 0x06, 0xE1, 0x00, 0x9A, 0xBC }, 8)]
        public void CommandsAreFramedWithTheirAnticipatedReplyLength(string Stage, bool UseInterfaceMem, byte[] Expected, int Length)
        {
            ManageClass Manage = Queued(Stage, m =>
            {
                if (Stage == "SendRead") m.AddReadDataCommand(0xE090, 0x10, 0, "read");
                else if (Stage == "SendWrite") m.AddWriteDataCommand(0xE100, 2, 0, "write", UseInterfaceMem);
                else m.AddWriteOneWordDataCommand(0xE100, 0, "write one");
            });
            // Register 0xE100 sits at byte (0xE100 - 0xE000) * 2 = 0x200 of both memories. A
            // two-word write sends four bytes from there. The one-word write sends 0x9A 0xBC, the
            // first word of InterFaceJbusMem.
            JbusTool.Jbus_SetDoubleWord(Manage.MachineJbusMem, 0x200, 0x12345678);
            JbusTool.Jbus_SetDoubleWord(Manage.InterFaceJbusMem, 0x200, 0x9ABCDEF0);
            int Anticipated = 0;
            Assert.Equal(Crc(Expected), Manage.MakeSendByte(ref Anticipated));
            Assert.Equal(Length, Anticipated);
        }

        [Theory]
        [InlineData("SendRead", new byte[] { 0xFF, 0x03, 0x04, 0xAA, 0xBB, 0xCC, 0xDD }, true, 0)]
        [InlineData("SendRead", new byte[] { 0xFF, 0x03, 0x04, 0xAA, 0xBB, 0xCC, 0xDE, 0x00, 0x00 }, false, -1)] // bad CRC
        [InlineData("SendRead", new byte[] { 0xFF, 0x83, 0x01 }, true, 1)]
        [InlineData("SendWrite", new byte[] { 0xFF, 0x10, 0xE0, 0x90, 0x00, 0x02 }, true, 0)]
        [InlineData("SendWrite", new byte[] { 0xFF, 0x90, 0x02 }, true, -1)]
        [InlineData("SendWriteOne", new byte[] { 0xFF, 0x06, 0xE0, 0x90, 0x00, 0x01 }, true, 0)]
        [InlineData("SendWriteOne", new byte[] { 0xFF, 0x86, 0x02 }, true, 2)]
        public void RepliesGiveReceiveOkAndResult(string Stage, byte[] Reply, bool Ok, int Result)
        {
            // Every case queues the same read; the forced stage alone decides how the reply is
            // taken.
            ManageClass Manage = Queued(Stage, m => m.AddReadDataCommand(0xE090, 2, 0, "read"));
            // The starting values are the opposite of the expected ones, so the asserts show that
            // InData set them.
            int Anticipated = 0, DataResult = 99;
            bool ReceiveOK = !Ok, IsConnect = false;
            Manage.MakeSendByte(ref Anticipated);
            // Only replies meant to pass get a real CRC. The bad-CRC case has two zero bytes in
            // its place.
            if (Ok) Reply = Crc(Reply);

            Manage.InData(Reply, ref ReceiveOK, ref DataResult, ref IsConnect);

            Assert.Equal(Ok, ReceiveOK);
            Assert.Equal(Result, DataResult);
            // only a good 03 reply lands in the memory, at the byte offset of the command's register
            Assert.Equal(Reply[1] == 3 && Ok ? 0xAABBCCDDL : 0, JbusTool.Jbus_GetDoubleWord(Manage.MachineJbusMem, (0xE090 - 0xE000) * 2));
        }

        [Theory]
        [InlineData("AS1E0123", "USB", 0x74)]
        [InlineData("MS600123", "USB", 0x20)]
        [InlineData("MS600123", "/dev/ttyUSB0", 0x74)]
        public void LongReadsAreSplitIntoChunks(string FirmWare, string Port, int Chunk)
        {
            // FirmWare_Version is static and decides the chunk size, so it is put back even when
            // the call throws.
            string Saved = Form4.FirmWare_Version;
            ManageClass Manage = new ManageClass { ConnectSetting = Port };
            try
            {
                Form4.FirmWare_Version = FirmWare;
                // 2 * Chunk + 5 registers must give two full chunks and a remainder of 5, with
                // WorkMax counting the three commands.
                Manage.AddReadDataCommand(0xE000, 2 * Chunk + 5, 0, "read all");
            }
            finally
            {
                Form4.FirmWare_Version = Saved;
            }
            List<CommandClass> Queue = (List<CommandClass>)Priv(Manage, "CommandStack");
            Assert.Equal(new[] { 0xE000, 0xE000 + Chunk, 0xE000 + 2 * Chunk }, Queue.Select(c => c.Adress));
            Assert.Equal(new[] { Chunk, Chunk, 5 }, Queue.Select(c => c.Len));
            Assert.Equal(3f, Manage.WorkMax);
        }

        [Fact]
        public void JbusToolWordsAreBigEndianAndBitNIsElementN()
        {
            byte[] Mem = new byte[8];
            // Big-endian: 0x8005 is stored as 0x80, 0x05.
            JbusTool.Jbus_SetWord(Mem, 0, 0x8005);
            JbusTool.Jbus_SetDoubleWord(Mem, 2, 0x12345678);
            Assert.Equal(new byte[] { 0x80, 0x05, 0x12, 0x34, 0x56, 0x78, 0, 0 }, Mem);
            Assert.Equal(0x8005, JbusTool.Jbus_GetWord(Mem, 0));
            Assert.Equal(0x12345678, JbusTool.Jbus_GetDoubleWord(Mem, 2));

            bool[] Bits = new bool[16];
            // 0x8005 has bits 0, 2 and 15 set, with bit 0 the least significant.
            JbusTool.Jbus_WordToBool(Mem, 0, ref Bits);
            Assert.Equal(new[] { 0, 2, 15 }, Enumerable.Range(0, 16).Where(i => Bits[i]));
            JbusTool.Jbus_SetBoolToWord(Mem, 6, Bits);
            Assert.Equal(0x8005, JbusTool.Jbus_GetWord(Mem, 6));

            // The six-byte field covers bytes 1 to 6 and overwrites them. Byte 7 keeps the 0x05
            // written by SetBoolToWord at offset 6.
            JbusTool.Jbus_SetString(Mem, 1, "AB", 6); // pads the rest of the field with 0
            Assert.Equal(new byte[] { 0x80, 0x41, 0x42, 0, 0, 0, 0, 0x05 }, Mem);
            Assert.Equal("AB", JbusTool.Jbus_GetString(Mem, 1, 6));
        }

        [Fact]
        public void MemoryImageFileReadsBackWithStringToMem()
        {
            // The i / 256 term shifts the pattern every 256 bytes, so a shifted or truncated read
            // of the 0x370E-byte image does not match by chance.
            byte[] Image = Enumerable.Range(0, 0x370E).Select(i => (byte)(i * 7 + i / 256)).ToArray();
            string File1 = Path.GetTempFileName();
            try
            {
                FunctionClass.SaveMemToFile(Image, File1);
                JBUSMemClass Jmc = new JBUSMemClass();
                Jmc.StringToMem(File.ReadAllText(File1));
                Assert.Equal(Image, Jmc.Mem);
                // The text must also come back unchanged, so both formats agree byte for byte.
                Assert.Equal(File.ReadAllText(File1), Jmc.MemToString());
            }
            finally
            {
                File.Delete(File1);
            }
        }

        [Fact]
        public void WorkModeFileIsEncryptedAndLoadsBack()
        {
            JBUSMemClass Saved = new JBUSMemClass(), Loaded = new JBUSMemClass();
            JbusTool.Jbus_SetWord(Saved.Mem, 0x2C2, 2);
            JbusTool.Jbus_SetWord(Saved.Mem, 0x370C, 1);
            string File1 = Path.GetTempFileName();
            try
            {
                FunctionClass.SaveJMCWithTitleAndSecurity(Saved, File1, "MS_III work modes");
                // A plain-text image would contain this word; its absence shows the file is not
                // stored as plain text.
                Assert.DoesNotContain("Adress", File.ReadAllText(File1));
                Assert.Equal("MS_III work modes", FunctionClass.LoadJMCWithTitleAndSecurity(Loaded, File1));
                Assert.Equal(Saved.Mem, Loaded.Mem);
            }
            finally
            {
                File.Delete(File1);
            }
            // the shipped file decrypts with the same key
            FunctionClass.LoadJMCWithTitleAndSecurity(new JBUSMemClass(), Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WorkMode.jmc"));
        }

        [Fact]
        public void UsbDisconnectClosesOnlyItsOwnHandles()
        {
            using (new Device("ares.csv", "AS1E0123"))
            {
                LanbeRix.ARESUSB First = new LanbeRix.ARESUSB(), Second = new LanbeRix.ARESUSB();
                Assert.True(First.Connect());
                First.DisConnect();
                Assert.True(Second.Connect());
                // A second DisConnect on an already closed instance must leave the handles Second
                // opened untouched.
                First.DisConnect(); // once more, as Connect and SetDevice do before they open
                Assert.Equal(262, Second.SendByte(Crc(0xFF, 0x03, 0xE0, 0x00, 0x00, 0x01)));
                Second.DisConnect();
            }
        }

        /// <summary>
        /// These libc calls make the serial test depend on a platform with openpty.
        /// </summary>
        [DllImport("libc")] static extern int openpty(out int Master, out int Slave, byte[] Name, IntPtr Termios, IntPtr Size);
        [DllImport("libc")] static extern int read(int Fd, byte[] Buffer, IntPtr Count);
        [DllImport("libc")] static extern int write(int Fd, byte[] Buffer, IntPtr Count);
        [DllImport("libc")] static extern int close(int Fd);

        [Fact]
        public void Rs232SendsFramesAndWaitsForTheAnticipatedReply()
        {
            byte[] Name = new byte[128];
            // openpty writes the NUL-terminated name of the slave side into Name.
            Assert.Equal(0, openpty(out int Master, out int Slave, Name, IntPtr.Zero, IntPtr.Zero));
            LanbeRix.ModelClass Port = new LanbeRix.RS232();
            try
            {
                // The device string is the port path, a comma, and the baud rate.
                Port.SetDevice(System.Text.Encoding.ASCII.GetString(Name).TrimEnd('\0') + ",9600");
                Assert.True(Port.Connect());
                byte[] Frame = Crc(0xFF, 0x03, 0xE0, 0x0D, 0x00, 0x0A);
                Assert.Equal(Frame.Length, Port.SendByte(Frame));
                byte[] Got = new byte[64];
                Assert.Equal(Frame, Got.Take(read(Master, Got, (IntPtr)Got.Length)));

                byte[] Reply = Crc(0xFF, 0x03, 0x02, 0x0D, 0x0A);
                // The reply arrives 300 ms late, so GetReceiveWait has to wait for the anticipated
                // length within its 3000 ms.
                new Thread(() => { Thread.Sleep(300); write(Master, Reply, (IntPtr)Reply.Length); }).Start();
                byte[] Received = new byte[0];
                Port.GetReceiveWait(ref Received, 3000, Reply.Length);
                Assert.Equal(Reply, Received); // raw: no CR/LF translation, no echo
            }
            finally
            {
                Port.DisConnect();
                close(Slave);
                close(Master);
            }
        }
    }
}

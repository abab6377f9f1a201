/*
 * Builds and checks the CRC-16 trailer of Modbus RTU frames, and reads or writes words, double
 * words, bit sets and fixed-length ASCII strings inside a byte image. Addresses are byte offsets
 * into the array, multi-byte values are stored high byte first, and the CRC is appended low byte
 * first. The memory methods do no bounds checks of their own, so bad offsets surface as exceptions
 * from the array access or Array.Copy.
 */
using System;
using System.Text;

namespace Privinix
{
    /// <summary>
    /// JBUS (Modbus RTU) 的 CRC 與記憶體映像存取; Adress 都是映像中的位元組位移, 字組為高位元組在前
    /// </summary>
    public static class JbusTool
    {
        #region CRC

        /// <summary>
        /// Starts at 0xFFFF, XORs each byte into the low end, then shifts right eight times, XORing
        /// 0xA001 whenever the bit shifted out is 1. Only the first Length bytes are covered, which
        /// lets DataCheck leave out the received trailer.
        /// </summary>
        static int Crc16(byte[] Frame, int Length)
        {
            int Crc = 0xFFFF;
            for (int i = 0; i < Length; i++)
            {
                Crc ^= Frame[i];
                for (int j = 0; j < 8; j++)
                    Crc = (Crc & 1) != 0 ? (Crc >> 1) ^ 0xA001 : Crc >> 1;
            }
            return Crc;
        }

        /// <summary>
        /// 在命令後面加上 CRC (低位元組在前)
        /// </summary>
        public static void AddCrc(ref byte[] Frame)
        {
            // The CRC is taken before the resize, so the two new zero bytes are not included.
            // Array.Resize allocates a new array, which is why Frame is passed by ref.
            int Crc = Crc16(Frame, Frame.Length);
            Array.Resize(ref Frame, Frame.Length + 2);
            Frame[Frame.Length - 2] = (byte)(Crc & 0xFF);
            Frame[Frame.Length - 1] = (byte)(Crc >> 8);
        }

        /// <summary>
        /// 檢查收到的封包 CRC
        /// </summary>
        public static bool DataCheck(byte[] Frame)
        {
            // Fewer than 4 bytes cannot hold data plus the 2-byte CRC, so such frames fail without
            // computing anything.
            if (Frame == null || Frame.Length < 4)
                return false;
            int Crc = Crc16(Frame, Frame.Length - 2);
            return Frame[Frame.Length - 2] == (Crc & 0xFF) && Frame[Frame.Length - 1] == (Crc >> 8);
        }

        #endregion

        #region Memory

        public static void WriteMemory(byte[] Source, int SourceStart, int Length, ref byte[] Dest, int DestStart)
        {
            Array.Copy(Source, SourceStart, Dest, DestStart, Length);
        }

        public static int Jbus_GetWord(byte[] Mem, int Adress)
        {
            // High byte first: bytes 0x12, 0x34 give 0x1234 = 4660. The result is always 0 to
            // 65535, never negative.
            return Mem[Adress] * 0x100 + Mem[Adress + 1];
        }

        public static void Jbus_SetWord(byte[] Mem, int Adress, int Value)
        {
            // Only the low 16 bits are kept: -1 writes 0xFF, 0xFF, and 0x12345 writes 0x23, 0x45.
            Mem[Adress] = (byte)(Value >> 8);
            Mem[Adress + 1] = (byte)Value;
        }

        public static long Jbus_GetDoubleWord(byte[] Mem, int Adress)
        {
            // High word first: words 0x0001 and 0x0002 give 0x00010002 = 65538.
            return ((long)Jbus_GetWord(Mem, Adress) << 16) + Jbus_GetWord(Mem, Adress + 2);
        }

        public static void Jbus_SetDoubleWord(byte[] Mem, int Adress, long Value)
        {
            Jbus_SetWord(Mem, Adress, (int)(Value >> 16));
            Jbus_SetWord(Mem, Adress + 2, (int)Value);
        }

        /// <summary>
        /// 字組拆成 16 個位元, Bits[n] = bit n
        /// </summary>
        public static void Jbus_WordToBool(byte[] Mem, int Adress, ref bool[] Bits)
        {
            int Word = Jbus_GetWord(Mem, Adress);
            // Bits must have at least 16 elements. Word 0x0005 sets Bits[0] and Bits[2] true and
            // all others false.
            for (int i = 0; i < 16; i++)
                Bits[i] = ((Word >> i) & 1) == 1;
        }

        public static void Jbus_SetBoolToWord(byte[] Mem, int Adress, bool[] Bits)
        {
            int Word = 0;
            for (int i = 0; i < 16; i++)
                if (Bits[i])
                    Word |= 1 << i;
            Jbus_SetWord(Mem, Adress, Word);
        }

        /// <summary>
        /// 讀出 Len 個位元組的 ASCII 字串 (略過 0)
        /// </summary>
        public static string Jbus_GetString(byte[] Mem, int Adress, int Len)
        {
            // Every zero byte is removed, not only trailing padding, and bytes above 0x7F decode
            // as '?'.
            return Encoding.ASCII.GetString(Mem, Adress, Len).Replace("\0", "");
        }

        /// <summary>
        /// 寫入 Len 個位元組的 ASCII 字串 (不足補 0)
        /// </summary>
        public static void Jbus_SetString(byte[] Mem, int Adress, string Value, int Len)
        {
            byte[] Text = Encoding.ASCII.GetBytes(Value);
            // Longer strings are cut at Len bytes and shorter ones padded with zeros, so exactly
            // Len bytes are always written.
            for (int i = 0; i < Len; i++)
                Mem[Adress + i] = i < Text.Length ? Text[i] : (byte)0;
        }

        #endregion
    }
}

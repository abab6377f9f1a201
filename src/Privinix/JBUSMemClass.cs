/*
 * Holds a byte image of a register block whose first word is register 0xE000, each word stored
 * high byte first, and converts it to and from a comma-separated hex table. MemToString writes a
 * header line, then rows of 16 words. StringToMem reads that layout back, so only text of the same
 * shape round-trips.
 */
using System.Text;

namespace Privinix
{
    /// <summary>
    /// 一份 JBUS 記憶體映像 (0xE000 起, 0x370E 位元組); 文字格式同 FunctionClass.SaveMemToFile
    /// </summary>
    public class JBUSMemClass
    {
        /// <summary>
        /// 0x370E bytes hold 7047 words, so the last table row has only 7 values.
        /// </summary>
        public byte[] Mem = new byte[0x370E];

        /// <summary>
        /// 以暫存器位址取字組
        /// </summary>
        public int GetWord(int RegisterAdress)
        {
            // Register 0xE010 maps to byte offset (0xE010 - 0xE000) * 2 = 32; registers outside
            // the image throw IndexOutOfRangeException.
            return JbusTool.Jbus_GetWord(Mem, (RegisterAdress - 0xE000) * 2);
        }

        public string MemToString()
        {
            StringBuilder Text = new StringBuilder("Adress,");
            for (int j = 0; j < 16; j++)
                Text.Append(j.ToString("X") + ",");
            for (int i = 0; i < Mem.Length; i += 2)
            {
                // Every 32 bytes (16 words) starts a new row headed by its first word's register,
                // e.g. i = 32 gives 0xE010.
                if (i % 32 == 0)
                    Text.Append("\r\n0x" + (0xE000 + i / 2).ToString("X") + ",");
                Text.Append("0x" + JbusTool.Jbus_GetWord(Mem, i).ToString("X4") + ",");
            }
            return Text.ToString();
        }

        public void StringToMem(string Text)
        {
            string[] Line = Text.Replace("\r", "").Split('\n');
            for (int j = 1; j < Line.Length; j++)
            {
                string[] Column = Line[j].Split(',');
                // The last field is skipped because each row ends with a comma and leaves it
                // empty. Convert.ToInt32 with base 16 accepts the 0x prefix.
                for (int i = 1; i < Column.Length - 1; i++)
                    JbusTool.Jbus_SetWord(Mem, (j - 1) * 32 + (i - 1) * 2, System.Convert.ToInt32(Column[i], 16));
            }
        }
    }
}

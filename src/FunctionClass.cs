/*
 * Static helpers that move word memory between arrays and text files. Comma-separated limit tables
 * are parsed into int arrays, a byte image is dumped to and restored from an address-labelled hex
 * grid, and one status bit is looked up in that image. Two encrypted formats are handled through
 * Security: one holds a title line plus JBUSMemClass text, and the other hides a date among random
 * filler lines. Each save method has a load method for the same layout.
 */
using System;
using System.Windows.Forms;
using Privinix;

namespace UPS_Ssetting_Tool
{
    class FunctionClass
    {
        /// <summary>
        /// Returns 320 values laid out 16 per row, so at most 20 data rows fit. The file name is
        /// appended directly to the startup path, so it must carry its own leading separator.
        /// </summary>
        public static int[] LoadMaxAndMin(string FileNmae)
        {
            int[] TempMem = new int[320];
            string Temp2 = Privinix.FileTool.ReadFile(Application.StartupPath + FileNmae);
            // Tabs and spaces are removed so each field parses as a bare number. Removing carriage
            // returns lets CRLF files split cleanly on line feeds.
            Temp2 = Temp2.Replace("\t", "");
            Temp2 = Temp2.Replace(" ", "");
            Temp2 = Temp2.Replace("\r", "");

            string[] LineData = Temp2.Split('\n');

            //讀取 MAXMIN 的值到 tempMem
            for (int i = 1; i < LineData.Length - 1; i++)
            {
                int j = i - 1;
                string[] Column = LineData[i].Split(',');
                for (int k = 0; k < 16; k++)
                {
                    // The length check keeps Substring from throwing on short fields such as "7".
                    // Those short fields always go through decimal parsing.
                    if (Column[k].Length > 2)
                    {
                        if (Column[k].Substring(0, 2) == "0x")
                        {
                            TempMem[(j) * 16 + k] = Convert.ToInt32(Column[k], 16);
                        }
                        else
                        {
                            TempMem[j * 16 + k] = Convert.ToInt32(Column[k], 10);
                        }
                    }
                    else
                    {
                        TempMem[j * 16 + k] = Convert.ToInt32(Column[k], 10);
                    }

                }
            }
            return TempMem;
        }

        /// <summary>
        /// Works like LoadMaxAndMin but writes into the caller's array starting at index 256.
        /// Example: j = 1, k = 2 gives Mem[274]. Mem must hold at least 256 + 16 per data row.
        /// </summary>
        public static void Load_CMD_MaxAndMin(string FileNmae, int[] Mem)
        {
            
            string Temp2 = Privinix.FileTool.ReadFile(Application.StartupPath + FileNmae);
            Temp2 = Temp2.Replace("\t", "");
            Temp2 = Temp2.Replace(" ", "");
            Temp2 = Temp2.Replace("\r", "");

            string[] LineData = Temp2.Split('\n');

            //讀取 MAXMIN 的值到 Mem
            for (int i = 1; i < LineData.Length - 1; i++)
            {
                int j = i - 1;
                string[] Column = LineData[i].Split(',');
                for (int k = 0; k < 16; k++)
                {
                    if (Column[k].Length > 2)
                    {
                        if (Column[k].Substring(0, 2) == "0x")
                        {
                            Mem[(j) * 16 + k + 256] = Convert.ToInt32(Column[k], 16);
                        }
                        else
                        {
                            Mem[j * 16 + k + 256] = Convert.ToInt32(Column[k], 10);
                        }
                    }
                    else
                    {
                        Mem[j * 16 + k + 256] = Convert.ToInt32(Column[k], 10);
                    }

                }
            }
        }

        public static bool GetShowOut( byte[] Mem,  int MyAdress)
        {
            int TempI = 0;
            int TempStart = 0;
            bool[] TempBool = new bool[16];
            // Maps a register address to a word index in the status area. 3586 is 0xE02, so 0xE023
            // gives index 32 and bit 3, which is read from byte offset 32 * 2 + 0x2000 = 0x2040.
            TempI = (MyAdress >> 4) - 3586 + 32;
            if (MyAdress >= 0xE310)   // R02 working mode extension, as WriteTextBox.SetShowOut reads it
                TempI = (MyAdress >> 4) - 0xE31 + 64;
            TempStart = (MyAdress) & 0x0F;

            // The word is expanded into 16 flags, and the low nibble of the address picks one.
            JbusTool.Jbus_WordToBool(Mem, TempI * 2 + 0x2000, ref TempBool);
            return TempBool[TempStart];
        }


        /// <summary>
        /// Each row of the grid holds 16 words and starts with its address, numbered from 0xE000 in
        /// word units.
        /// </summary>
        public static void SaveMemToFile(byte[] JbusMem, string FileNmae)
        {
            string ShowTxt = "";
            ShowTxt = "Adress,";
            for (int j = 0; j < 16; j++)
            {
                ShowTxt += Convert.ToString(j, 16).ToUpper() + ",";
            }
            for (int i = 0; i < JbusMem.Length; i += 2)
            {
                // Every 32 bytes is 16 words. Example: i = 32 starts the row labelled 0xE010.
                if (i % 32 == 0)
                {
                    ShowTxt += "\r\n";
                    ShowTxt += "0x" + Convert.ToString(0xE000 + i / 2, 16).ToUpper() + ",";
                }
                // Each word is written as four upper-case hex digits after a lower-case "0x", and
                // every field, including the last in a row, is followed by a comma.
                ShowTxt += "0x" + Convert.ToString(JbusTool.Jbus_GetWord(JbusMem, i), 16).PadLeft(4, '0').ToUpper() + ",";
                
            }
            FileTool.WriteFile(FileNmae, ShowTxt);
        }


        /// <summary>
        /// Lines keep their trailing carriage return because only line feeds are split on. The
        /// header is only verified when there are more than two lines.
        /// </summary>
        public static void ReadFileToMem(ref byte[] JbusMem, string FileNmae)
        {
            string ShowTxt = FileTool.ReadFile(FileNmae);
            string[] TxtLine = ShowTxt.Split('\n');
            string[] TxtLineArr;

            //格式是否正確
            if (TxtLine.Length > 2)
            {
                TxtLineArr = TxtLine[0].Split(',');
                if (TxtLineArr[0] != "Adress")
                {
                    MessageBox.Show("File format Error!");
                    return;
                }
            }

            // Text line j fills bytes from (j - 1) * 32. The header and the last two split lines
            // are not read.
            for (int j = 1; j < TxtLine.Length - 2; j++)
            {
                TxtLineArr = TxtLine[j].Split(',');

                // Column 0 is the row address and the final field is what follows the trailing
                // comma, so both are skipped. Example: j = 2, i = 3 writes byte offset 36.
                for (int i = 1; i <= TxtLineArr.Length - 2; i++)
                {
                    if(TxtLineArr[i].Substring(0,2).Equals("0x"))
                        JbusTool.Jbus_SetWord(JbusMem, (j - 1) * 32 + (i - 1) * 2, Convert.ToInt32(TxtLineArr[i], 16));
                    else
                        JbusTool.Jbus_SetWord(JbusMem, (j - 1) * 32 + (i - 1) * 2, Convert.ToInt32(TxtLineArr[i], 10));
                } 
            }


        }


        /// <summary>
        /// 儲存時附帶UPS的名稱
        /// </summary>
        public static void SaveJMCWithTitleAndSecurity(JBUSMemClass JMC, string FileName, string Title)
        {
            // The title must not contain CRLF, because loading splits at the first CRLF.
            string ShowStr = Title + "\r\n";
            ShowStr += JMC.MemToString();
            Security Pro = new Security();
            ShowStr = Pro.Encrypt(ShowStr);
            FileTool.WriteFile(FileName, ShowStr);
        }

        public static string LoadJMCWithTitleAndSecurity(JBUSMemClass JMC, string FileName)
        {
            Security Pro = new Security();
            string ShowStr = FileTool.ReadFile(FileName);
            ShowStr = Pro.Decrypt(ShowStr);

            int FindNumber = 0;
            // If the decrypted text has no CRLF, IndexOf returns -1 and the Substring call throws.
            FindNumber = ShowStr.IndexOf("\r\n", 0);

            string TempTitle = ShowStr.Substring(0,FindNumber);
            string TempMem = ShowStr.Substring(FindNumber + 2);

            JMC.StringToMem(TempMem);

            return TempTitle;
            
        }


        public static void SaveDateWithSecurity(string FileName, DateTime DT)
        {
            Random NP = new Random(Guid.NewGuid().GetHashCode());
            // A count of 3 to 9 is written first so that loading can find the date line after that
            // many filler lines.
            int RandomNumber = NP.Next(3, 10);
            string TempStr = RandomNumber.ToString() + "\r\n";
            Security pro;
            for (int i = 0; i < RandomNumber; i++)
            {
                for (int j = 0; j < 10; j++)
                    TempStr += NP.Next(10).ToString();
                TempStr += "\r\n";
            }
            // ToShortDateString uses the current culture, and LoadDateWithSecurity parses with the
            // current culture, so both should run under the same settings.
            TempStr += DT.ToShortDateString() + "\r\n";
            RandomNumber = NP.Next(3, 10);
            for (int i = 0; i < RandomNumber; i++)
            {
                for (int j = 0; j < 10; j++)
                    TempStr += NP.Next().ToString();
                TempStr += "\r\n";
            }

            pro = new Security();
            TempStr = pro.Encrypt(TempStr);
            FileTool.WriteFile(FileName, TempStr);
        }

        public static DateTime LoadDateWithSecurity(string FileName)
        {
            try
            {
                Security pro = new Security();
                string DateStr = FileTool.ReadFile(FileName);
                DateStr = pro.Decrypt(DateStr);
                DateStr = DateStr.Replace("\r", "");
                string[] TempData = DateStr.Split('\n');

                int MyNumber = Convert.ToInt32(TempData[0]);
                DateTime TempDT = Convert.ToDateTime(TempData[MyNumber + 1]);
                // The time is fixed to 23:59:29, so the stored day counts until nearly its end.
                TempDT = new DateTime(TempDT.Year, TempDT.Month, TempDT.Day, 23, 59, 29);
                return TempDT;

            }
            catch
            {
                // Any read, decrypt or parse failure returns 1 January of year 2, a date earlier
                // than any real one.
                DateTime TempDT = new DateTime(2, 1, 1);
                return TempDT;
            }
        }
    }
}

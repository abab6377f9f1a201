/*
 * Reads and writes a whole text file in one call each, leaving any I/O exception to the caller.
 */
using System.IO;

namespace Privinix
{
    /// <summary>
    /// 整個文字檔的讀寫
    /// </summary>
    public static class FileTool
    {
        public static string ReadFile(string FileName)
        {
            return File.ReadAllText(FileName);
        }

        public static void WriteFile(string FileName, string Text)
        {
            File.WriteAllText(FileName, Text);
        }
    }
}

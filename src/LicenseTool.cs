/*
 * Keeps licensing state in a registry key under HKEY_LOCAL_MACHINE. It holds an activation value,
 * compared with the MD5 of the current year, and a last-run time used to detect a clock set back.
 * CheckIsDateModify reads that time and overwrites it whenever it finds no rollback.
 */
using Microsoft.Win32;
using System;
using System.Security.Cryptography;
using System.Text;

namespace UPS_Ssetting_Tool
{
    public static class LicenseTool
    {
        public static string Path = @"SOFTWARE\Daldelor\JbusSettingTool";

        public static void WriteRegistry(string Key, string Value)
        {
            // CreateSubKey opens the key, or creates it if missing. Writing under LocalMachine
            // normally needs administrator rights.
            RegistryKey myKey = Registry.LocalMachine.CreateSubKey(Path);
            myKey.SetValue(Key, Value);
        }

        public static string ReadRegistry(string Key)
        {
            RegistryKey myKey = Registry.LocalMachine.CreateSubKey(Path);
            return myKey.GetValue(Key)?.ToString();
        }

        public static void WriteLastExec()
        {
            RegistryKey myKey = Registry.LocalMachine.CreateSubKey(Path);
            myKey.SetValue("LastExec", DateTime.Now.ToString());
        }

        public static bool CheckLicense()
        {
            var year = DateTime.Now.Year;
            var key = ReadRegistry("ActivationTime");
            // A license matches only during the calendar year it was hashed from. A missing value
            // reads as null and fails the check.
            return ToMD5(year.ToString()) == key;
        }

        public static bool CheckIsDateModify()
        {
            var lastExec = ReadRegistry("LastExec");
            if (lastExec != null)
            {
                // An unparsable value leaves MinValue, which is never later than now, so it is
                // overwritten.
                DateTime.TryParse(lastExec, out var parsedDate);
                if (DateTime.Compare(parsedDate, DateTime.Now) > 0)
                {
                    return true;
                }
            }
            WriteLastExec();
            return false;
        }

        public static string ToMD5(string str)
        {
            using (MD5 md5 = MD5.Create())
            {
                byte[] btInput = Encoding.UTF8.GetBytes(str);
                byte[] hash = md5.ComputeHash(btInput);
                // The result is 32 upper-case hex characters with the dashes removed.
                var result = BitConverter.ToString(hash).Replace("-", string.Empty).ToUpper();

                return result;
            }
        }
    }


}

/*
 * Encrypts text to a Base64 string and back with AES, using the same static Key and IV in both
 * directions so that Decrypt inverts Encrypt. Text is handled as UTF-8. Aes.Create defaults to CBC
 * mode with PKCS7 padding.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Privinix
{
    /// <summary>
    /// 固定金鑰的對稱加密 (AES) + Base64, 用於工作模式檔與日期檔
    /// </summary>
    public class Security
    {
        static readonly byte[] Key = Encoding.ASCII.GetBytes("Privinix.JbusSettingTool.Key.256");
        static readonly byte[] IV = Encoding.ASCII.GetBytes("Privinix.IV.0128");

        public string Encrypt(string Text)
        {
            using (Aes Cipher = Aes.Create())
            using (ICryptoTransform Transform = Cipher.CreateEncryptor(Key, IV))
            {
                byte[] Data = Encoding.UTF8.GetBytes(Text);
                return Convert.ToBase64String(Transform.TransformFinalBlock(Data, 0, Data.Length));
            }
        }

        public string Decrypt(string Text)
        {
            using (Aes Cipher = Aes.Create())
            using (ICryptoTransform Transform = Cipher.CreateDecryptor(Key, IV))
            {
                // Non-Base64 input throws FormatException, and data not produced by Encrypt
                // usually fails padding removal with CryptographicException.
                byte[] Data = Convert.FromBase64String(Text);
                return Encoding.UTF8.GetString(Transform.TransformFinalBlock(Data, 0, Data.Length));
            }
        }
    }
}

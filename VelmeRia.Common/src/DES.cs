/*
 * Provides DES encryption and decryption between UTF-8 text and an uppercase hex string. Key and
 * IV are taken as ASCII bytes. Decrypt reverses Encrypt and returns an empty string, not an
 * exception, for input it cannot decode.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace VelmeRia.Common
{
    /// <summary>
    /// DES 加解密 (CBC, PKCS7); 密文为大写十六进制
    /// </summary>
    public static class DES
    {
        /// <summary>
        /// 加密
        /// </summary>
        /// <param name="text">明文</param>
        /// <param name="key">密钥, 8 个 ASCII 字符</param>
        /// <param name="iv">初始向量, 8 个 ASCII 字符</param>
        public static string Encrypt(string text, string key, string iv)
        {
            // Null text is encrypted as empty. PKCS7 padding still adds a full 8-byte block, so
            // the result is 16 hex characters.
            byte[] data = Encoding.UTF8.GetBytes(text ?? "");
            using (DESCryptoServiceProvider des = new DESCryptoServiceProvider())
            using (ICryptoTransform t = des.CreateEncryptor(Encoding.ASCII.GetBytes(key), Encoding.ASCII.GetBytes(iv)))
            {
                byte[] result = t.TransformFinalBlock(data, 0, data.Length);
                StringBuilder sb = new StringBuilder(result.Length * 2);
                // Each byte becomes two uppercase hex digits, so the output length is always twice
                // the ciphertext length.
                foreach (byte b in result) sb.Append(b.ToString("X2"));
                return sb.ToString();
            }
        }

        /// <summary>
        /// 解密; 密文无效时返回空串
        /// </summary>
        public static string Decrypt(string text, string key, string iv)
        {
            // A DES block is 8 bytes, which is 16 hex characters. Any text produced by Encrypt
            // therefore has a length that is a nonzero multiple of 16, and anything else is
            // rejected early.
            if (string.IsNullOrEmpty(text) || text.Length % 16 != 0) return "";
            byte[] data = new byte[text.Length / 2];
            for (int i = 0; i < data.Length; i++)
            {
                // HexNumber accepts digits of either case. One bad pair, such as "G1", makes the
                // whole call return an empty string.
                if (!byte.TryParse(text.Substring(i * 2, 2), System.Globalization.NumberStyles.HexNumber, null, out data[i])) return "";
            }
            try
            {
                using (DESCryptoServiceProvider des = new DESCryptoServiceProvider())
                using (ICryptoTransform t = des.CreateDecryptor(Encoding.ASCII.GetBytes(key), Encoding.ASCII.GetBytes(iv)))
                {
                    // A wrong key or IV usually corrupts the padding. That raises
                    // CryptographicException, which is caught below.
                    byte[] result = t.TransformFinalBlock(data, 0, data.Length);
                    return Encoding.UTF8.GetString(result);
                }
            }
            catch (CryptographicException)
            {
                return "";
            }
        }
    }
}

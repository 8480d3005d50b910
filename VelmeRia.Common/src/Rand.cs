/*
 * Builds random strings by taking one cryptographic random byte per output character and mapping
 * it into an alphabet. Str uses letters and digits, Number uses digits only, and both go through
 * Make.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace VelmeRia.Common
{
    /// <summary>
    /// 随机串
    /// </summary>
    public static class Rand
    {
        private const string Chars = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
        private const string Digits = "0123456789";

        private static string Make(string chars, int length)
        {
            // One byte is drawn per character, so the result has exactly `length` characters. A
            // length of 0 gives the empty string, and a negative length throws when the array is
            // created.
            byte[] bytes = new byte[length];
            using (RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider())
            {
                rng.GetBytes(bytes);
            }
            StringBuilder sb = new StringBuilder(length);
            // Each byte from 0 to 255 picks chars[b % chars.Length]. For the 62-character set,
            // byte 200 gives index 200 % 62 = 14, which is the letter 'o'.
            foreach (byte b in bytes) sb.Append(chars[b % chars.Length]);
            return sb.ToString();
        }

        /// <summary>
        /// 由字母和数字组成的随机串
        /// </summary>
        public static string Str(int length)
        {
            return Make(Chars, length);
        }

        /// <summary>
        /// 由数字组成的随机串
        /// </summary>
        public static string Number(int length)
        {
            return Make(Digits, length);
        }
    }
}

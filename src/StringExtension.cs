using System;
using System.Text;
using System.Linq;
using System.Security.Cryptography;

namespace Tellenix.Valranix.FrameworkExtensions
{
    /// <summary>
    /// Extension to string class
    /// </summary>
    public static class StringExtension
    {
        /// <summary>
        /// Remove all words contained in strings array
        /// </summary>
        /// <param name="str"></param>
        /// <param name="strings"></param>
        /// <returns></returns>
        public static string Remove(this string str, string[] strings)
        {
            foreach (var st in strings)
            {
                // Words are removed in array order, so one removal can join text into a match for
                // a later word. An empty entry makes Replace throw.
                str = str.Replace(st, string.Empty);
            }
            return str;
        }

    }

    public static class StringUtils
    {
        /// <summary>
        /// Generates a random string with the given length
        /// </summary>
        /// <param name="chars">Characters to pick from</param>
        /// <param name="length">Size of the string</param>
        /// <returns>Random string</returns>
        public static string GenerateRandomString(string chars, int length)
        {
            // An empty chars makes NextIndex divide by zero. A length of 0 gives an empty string.
            return new string(Enumerable.Repeat(chars, length).Select(s => s[NextIndex(s.Length)]).ToArray());
        }

        private static readonly RandomNumberGenerator Rng = RandomNumberGenerator.Create();

        private static int NextIndex(int maxExclusive)
        {
            var buffer = new byte[4];
            // This is the largest multiple of maxExclusive that fits in a uint. Draws at or above
            // it are redrawn so every index is equally likely. For 16, 4294967295 % 16 = 15, so
            // the limit is 4294967280 and the top 16 values are rejected.
            uint limit = uint.MaxValue - (uint.MaxValue % (uint)maxExclusive);
            uint value;
            do
            {
                Rng.GetBytes(buffer);
                value = BitConverter.ToUInt32(buffer, 0);
            } while (value >= limit);
            return (int)(value % (uint)maxExclusive);
        }

        public static string GenerateRandomAlphaNumString(int length)
        {
            string chars = "abcdefghijklmnopqrstuvwxyz0123456789";
            return GenerateRandomString(chars, length);
        }

        public static string GenerateRandomHexString(int length)
        {
            string chars = "abcdef0123456789";
            return GenerateRandomString(chars, length);
        }
    }
}

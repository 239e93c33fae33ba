/*
 * Builds random strings, one character at a time, from 62 letters and digits picked with
 * UnityEngine.Random.
 */
using System.Text;

namespace Acme.Utils
{
    public static class StringUtils
    {
        private const string Chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";

        /// <summary>
        /// Random letters and digits of the given length.
        /// </summary>
        public static string Random(int length)
        {
            var builder = new StringBuilder(length);
            // A length of zero gives an empty string; a negative length throws from the
            // StringBuilder capacity.
            for (var i = 0; i < length; i++)
                builder.Append(Chars[UnityEngine.Random.Range(0, Chars.Length)]);
            return builder.ToString();
        }
    }
}

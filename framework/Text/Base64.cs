using System;
using System.Text;

namespace Zaldaren.Text
{
    /// <summary>
    /// Base64 of UTF-8 text, for passing text where only plain characters may go.
    /// </summary>
    public sealed class Base64
    {
        private Base64()
        {
        }

        public static string Encode(string text)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(text ?? string.Empty));
        }

        public static string Decode(string base64)
        {
            return Encoding.UTF8.GetString(Convert.FromBase64String(base64 ?? string.Empty));
        }
    }
}

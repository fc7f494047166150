// Stand-in for the platform's id encryption, which is not here: AES over the value's text with a
// fixed key and IV, written as hex so that it is safe in a query string. ToDecrypt reverses it.
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace System
{
    public static class RealEstate_Extend
    {
        private static readonly byte[] Key = SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes("RealEstate_Extend"));

        public static string ToEncrypt(this object value)
        {
            var plain = Encoding.UTF8.GetBytes(value?.ToString() ?? "");
            return string.Concat(Transform(plain, true).Select(b => b.ToString("X2")));
        }

        public static string ToDecrypt(this string value)
        {
            var cipher = Enumerable.Range(0, value.Length / 2).Select(i => Convert.ToByte(value.Substring(i * 2, 2), 16)).ToArray();
            return Encoding.UTF8.GetString(Transform(cipher, false));
        }

        private static byte[] Transform(byte[] data, bool encrypt)
        {
            using (var aes = Aes.Create())
            using (var transform = encrypt ? aes.CreateEncryptor(Key, Key.Take(16).ToArray()) : aes.CreateDecryptor(Key, Key.Take(16).ToArray()))
            {
                return transform.TransformFinalBlock(data, 0, data.Length);
            }
        }
    }
}

using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace AlertDialogs
{
    /// <summary>
    /// AES encryption of the saved login (Encrypt, Decrypt) and of the query of the web links
    /// (Criptografar). Key and IV are derived from the password.
    /// </summary>
    public static class Rijndael
    {
        private static readonly byte[] Sal = Encoding.ASCII.GetBytes("AlertDialogs.Rijndael");

        /// <summary>
        /// Key shared with the site that reads the encrypted query of the links.
        /// </summary>
        internal const string ChaveLink = "EXTRA_KEY_LINK_PLACEHOLDER";

        private static byte[] Transformar(byte[] dados, string password, bool cifrar)
        {
            using (Rfc2898DeriveBytes derivacao = new Rfc2898DeriveBytes(password, Sal, 1000))
            using (Aes aes = Aes.Create())
            {
                aes.Key = derivacao.GetBytes(32);
                aes.IV = derivacao.GetBytes(16);
                using (ICryptoTransform transformacao = cifrar ? aes.CreateEncryptor() : aes.CreateDecryptor())
                    return transformacao.TransformFinalBlock(dados, 0, dados.Length);
            }
        }

        public static string Encrypt(string text, string password)
        {
            return Convert.ToBase64String(Transformar(Encoding.UTF8.GetBytes(text), password, true));
        }

        /// <summary>
        /// Throws a CryptographicException when the password is not the one that encrypted.
        /// </summary>
        public static string Decrypt(string text, string password)
        {
            return Encoding.UTF8.GetString(Transformar(Convert.FromBase64String(text), password, false));
        }

        /// <summary>
        /// The text encrypted with the links' key, escaped to be appended to a URL.
        /// </summary>
        public static string Criptografar(string text)
        {
            return Uri.EscapeDataString(Encrypt(text, ChaveLink));
        }
    }
}

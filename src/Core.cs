/*
 * Supplies the assembly version string and decrypts Base64 text with a fixed AES key and IV.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace MELDADEX.APP.Core
{
    #region SharedData

    public static class SharedData
    {
        public static string Version
        {
            get { return typeof(SharedData).Assembly.GetName().Version.ToString(); }
        }
    }

    #endregion

    #region Cryptographer

    public static class Cryptographer
    {
        // AES-128-CBC, PKCS7 padding
        private static readonly byte[] Key = Convert.FromBase64String("O4pZhWOAFxXN3w194vdHFw==");
        private static readonly byte[] IV = Convert.FromBase64String("sBbME12wAV0iXqD/s4mclg==");

        /// <summary>
        /// Null or empty input gives an empty string. Otherwise the Base64 text is decoded,
        /// decrypted with the Aes defaults of CBC and PKCS7, whose padding TransformFinalBlock
        /// strips, and read as UTF-8. Bad Base64 throws FormatException, and a wrong key or padding
        /// throws CryptographicException.
        /// </summary>
        public static string Decrypt(string text)
        {
            if (string.IsNullOrEmpty(text)) return string.Empty;
            byte[] cipher = Convert.FromBase64String(text);
            using (Aes aes = Aes.Create())
            using (ICryptoTransform decryptor = aes.CreateDecryptor(Key, IV))
            {
                return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(cipher, 0, cipher.Length));
            }
        }
    }

    #endregion
}

using System;
using System.Security.Cryptography;
using System.Text;

namespace SyleLix.Support
{
    /// <summary>
    /// AES with the key that Config was given. The IV comes from the key as well, so the same text
    /// always gives the same cipher: passwords are compared in their encrypted form.
    /// </summary>
    static class Cryptography
    {
        internal static string Chave { get; set; }

        public static string Encrypt(string texto)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(texto);
            using (Aes aes = CriaAes())
            using (ICryptoTransform encryptor = aes.CreateEncryptor())
                return Convert.ToBase64String(encryptor.TransformFinalBlock(bytes, 0, bytes.Length));
        }

        public static string Decrypt(string hash)
        {
            byte[] bytes = Convert.FromBase64String(hash);
            using (Aes aes = CriaAes())
            using (ICryptoTransform decryptor = aes.CreateDecryptor())
                return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(bytes, 0, bytes.Length));
        }

        private static Aes CriaAes()
        {
            byte[] chave;
            using (SHA256 sha = SHA256.Create())
                chave = sha.ComputeHash(Encoding.UTF8.GetBytes(Chave));

            byte[] iv = new byte[16];
            Array.Copy(chave, iv, iv.Length);

            Aes aes = Aes.Create();
            aes.Key = chave;
            aes.IV = iv;
            return aes;
        }
    }
}

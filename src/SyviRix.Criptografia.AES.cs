/*
 * Wraps the platform AES with a string key and IV, and turns any failure into error text and a
 * null result instead of an exception.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace SyviRix.Criptografia
{
    /// <summary>
    /// Cifrado AES (CBC, PKCS7) con la llave y el vector de inicializacion dados como texto
    /// </summary>
    public class AES
    {
        public byte[] Encrypt(byte[] data, string key, string iv, ref string error)
        {
            return Transform(data, key, iv, true, ref error);
        }

        public byte[] Decrypt(byte[] data, string key, string iv, ref string error)
        {
            return Transform(data, key, iv, false, ref error);
        }

        private static byte[] Transform(byte[] data, string key, string iv, bool encrypt, ref string error)
        {
            try
            {
                // Key and IV are read as ASCII, one byte per character, so the key string must be
                // 16, 24 or 32 characters long and the IV 16. Otherwise creating the transform
                // throws and the catch below reports it.
                var keyBytes = Encoding.ASCII.GetBytes(key);
                var ivBytes = Encoding.ASCII.GetBytes(iv);
                using (var aes = Aes.Create())
                using (var transform = encrypt ? aes.CreateEncryptor(keyBytes, ivBytes) : aes.CreateDecryptor(keyBytes, ivBytes))
                    return transform.TransformFinalBlock(data, 0, data.Length);
            }
            catch (Exception ex)
            {
                // Callers must check for a null result; the reason is left in error.
                error = ex.Message;
                return null;
            }
        }
    }
}

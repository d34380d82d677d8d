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
                using (var aes = Aes.Create())
                using (var transform = encrypt
                           ? aes.CreateEncryptor(Encoding.ASCII.GetBytes(key), Encoding.ASCII.GetBytes(iv))
                           : aes.CreateDecryptor(Encoding.ASCII.GetBytes(key), Encoding.ASCII.GetBytes(iv)))
                    return transform.TransformFinalBlock(data, 0, data.Length);
            }
            catch (Exception ex)
            {
                error = ex.Message;
                return null;
            }
        }
    }
}

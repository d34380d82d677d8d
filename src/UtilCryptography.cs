/*
 * Encrypts and decrypts UTF-8 text with the AES class from SyviRix.Criptografia, using a key and
 * IV both derived from a host name, and adds gzip and raw-deflate helpers that produce or accept
 * Base64 text. The constructor fixes key and IV once; Encrypt returns Base64 and Decrypt expects
 * it, so text only decrypts on an instance built from the same host name.
 */
using System;
using System.Configuration;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using SyviRix.Criptografia;

namespace GenericClass
{
    public sealed class UtilCryptography
    {
        private readonly string _encryptionKey;
        private readonly string _iv;

        public UtilCryptography()
        {
            // UseKeyGen is read as a number: missing or 0 takes this machine's DNS host name, any
            // other number the Host setting, so machines sharing one Host value derive the same
            // key; non-numeric text throws.
            if (!Convert.ToBoolean(Convert.ToInt16(ConfigurationManager.AppSettings["UseKeyGen"])))
            {
                _iv = GetKey(Dns.GetHostName().ToLower(), true);
                _encryptionKey = GetKey(Dns.GetHostName().ToLower(), false);
            }
            else
            {
                _iv = GetKey(ConfigurationManager.AppSettings["Host"].ToLower(), true);
                _encryptionKey = GetKey(ConfigurationManager.AppSettings["Host"].ToLower(), false);
            }
        }

        public string Decrypt(string text)
        {
            try
            {
                try
                {
                    string psMsgError = string.Empty;
                    // AES reports failure through psMsgError as well as by exceptions; either way
                    // the caller receives a plain Exception carrying only the message.
                    var b = new AES().Decrypt(Convert.FromBase64String(text), _encryptionKey, _iv, ref psMsgError );
                    if (!string.IsNullOrEmpty(psMsgError))
                        throw new Exception(psMsgError);
                    return Encoding.UTF8.GetString(b, 0, b.Length);
                }
                catch (Exception ex)
                {
                    throw new Exception(ex.Message);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        public string Encrypt(string text)
        {
            try
            {
                string psMsgError = string.Empty;
                var byteEncrypt = new AES().Encrypt(Encoding.UTF8.GetBytes(text), _encryptionKey, _iv, ref psMsgError);
                if (!string.IsNullOrEmpty(psMsgError))
                    throw new Exception(psMsgError);
                return Convert.ToBase64String(byteEncrypt);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Seed is the character-code sum rounded down to a multiple of the length; hex forms of
        /// seed+123000, seed+375000, seed+750000 and so on are appended until there are at least 32
        /// characters. For abc the sum 294 divides to 98, seed is 294, and the text starts
        /// 1E19E5B9FE.
        /// </summary>
        private string GetKey(string str, bool iv)
        {
            try
            {
                // Length is held in a byte, so an empty name, or one of exactly 256 characters,
                // divides by zero below.
                byte tamano = (byte)str.Length;
                long total = 0;

                for (int i = 0; i < tamano; i++)
                    total += Convert.ToInt32(Convert.ToChar(str.Substring(i, 1)));

                total /= tamano;

                int seed = (int)(total * tamano);
                string key = "";
                string encoded = (seed + 123000).ToString("X");

                key += encoded;
                int cont = 25;

                while (key.Length < 32)
                {
                    encoded = (seed + (cont * 15000)).ToString("X");
                    key += encoded;
                    cont += 25;
                }

                // The IV takes the last 16 characters and the key the first 32, so the two overlap
                // whenever the built text is shorter than 48 characters.
                key = iv ? key.Substring(key.Length - 16, 16) : key.Substring(0, 32);
                return key;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }




        public static string Zip(string str)
        {
            using (var inputStream = new MemoryStream(Encoding.UTF8.GetBytes(str)))
            {
                using (var outputStream = new MemoryStream())
                {
                    // The gzip stream is closed before ToArray so its trailer is flushed into the
                    // output.
                    using (var gZipStream = new GZipStream(outputStream, CompressionMode.Compress))
                        inputStream.CopyTo(gZipStream);
                    return Convert.ToBase64String(outputStream.ToArray());
                }
            }
        }

        /// <summary>
        /// Reverses Zip; invalid Base64 or gzip data throws.
        /// </summary>
        public static string Unzip(string str)
        {
            using (var inputStream = new MemoryStream(Convert.FromBase64String(str)))
            {
                using (var outputStream = new MemoryStream())
                {
                    using (var gZipStream = new GZipStream(inputStream, CompressionMode.Decompress))
                        gZipStream.CopyTo(outputStream);
                    return Encoding.UTF8.GetString(outputStream.ToArray());
                }
            }
        }

        public static string Deflate(string enc)
        {
            byte[] input = Encoding.UTF8.GetBytes(enc);

            using (var output = new MemoryStream())
            {
                using (var deflateStream = new DeflateStream(output, CompressionMode.Compress))
                    deflateStream.Write(input, 0, input.Length);

                return Convert.ToBase64String(output.ToArray());
            }
        }

        public static string Deflate(byte[] enc)
        {
            using (var output = new MemoryStream())
            {
                using (var deflateStream = new DeflateStream(output, CompressionMode.Compress))
                    deflateStream.Write(enc, 0, enc.Length);

                return Convert.ToBase64String(output.ToArray());
            }
        }

        /// <summary>
        /// Compresses with raw deflate before Base64 encoding, exactly as Deflate(byte[]) does, so
        /// Inflate reverses its output.
        /// </summary>
        public static string BytesToBase64(byte[] enc)
        {
            using (var output = new MemoryStream())
            {
                using (var deflateStream = new DeflateStream(output, CompressionMode.Compress))
                    deflateStream.Write(enc, 0, enc.Length);

                return Convert.ToBase64String(output.ToArray());
            }
        }

        /// <summary>
        /// Reverses Deflate by Base64 decoding, inflating and reading UTF-8; invalid input is
        /// logged and yields an empty string rather than an exception, indistinguishable from an
        /// empty original.
        /// </summary>
        public static string Inflate(string cod)
        {
            try
            {
                using (var input = new MemoryStream(Convert.FromBase64String(cod)))
                {
                    using (var zip = new DeflateStream(input, CompressionMode.Decompress))
                    using (var sr = new StreamReader(zip, Encoding.UTF8))
                        return sr.ReadToEnd();
                }
            }
            catch (Exception ex)
            {
                LoggerManager.LogError("Error del sistema: {0}", ex);
                return "";
            }
        }
    }
}

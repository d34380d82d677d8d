/*
 * Checks UtilCryptography. Encryption round-trips across instances and gives a fixed output for a
 * fixed input, Decrypt throws on bad input, and the compression helpers restore their input or
 * give empty text.
 */
using System;
using System.Text;
using Xunit;

namespace GenericClass.Tests
{
    public class CryptographyTests
    {
        [Fact]
        public void TextEncryptedWithTheHostKeyDecryptsInAnotherInstance()
        {
            var texto = "Contraseña de prueba 123";
            var cifrado = new UtilCryptography().Encrypt(texto);
            Assert.NotEqual(texto, cifrado);
            // 32 bytes is exactly two 16-byte AES blocks: the text is padded up to the next whole
            // block and nothing else is stored beside the cipher text.
            Assert.Equal(32, Convert.FromBase64String(cifrado).Length);
            Assert.Equal(texto, new UtilCryptography().Decrypt(cifrado));
            // UseKeyGen is 1 in App.config, so the key comes from Host: AES-256-CBC of "hola" with the
            // key 1E6F85BF58B783011310816E9E01CA2B and IV 310816E9E01CA2B8 made from "servidor-pruebas".
            Assert.Equal("7+Mk64/FZ4yNzw1AC7jUDA==", new UtilCryptography().Encrypt("hola"));
        }

        [Fact]
        public void DecryptOfTextThatIsNotCipherTextThrowsWithAMessage()
        {
            // Three bytes are not a whole 16-byte block, so decryption cannot succeed; the test
            // wants an exception that carries a message.
            var ex = Assert.ThrowsAny<Exception>(() => new UtilCryptography().Decrypt(Convert.ToBase64String(new byte[] { 1, 2, 3 })));
            Assert.False(string.IsNullOrWhiteSpace(ex.Message));
        }

        [Fact]
        public void ZipAndDeflateRestoreTheirInput()
        {
            var texto = "línea de prueba " + new string('x', 300);
            var bytes = Encoding.UTF8.GetBytes(texto);
            Assert.Equal(texto, UtilCryptography.Unzip(UtilCryptography.Zip(texto)));
            Assert.Equal(texto, UtilCryptography.Inflate(UtilCryptography.Deflate(texto)));
            Assert.Equal(texto, UtilCryptography.Inflate(UtilCryptography.Deflate(bytes)));
            // Inflate accepts the output of BytesToBase64 the same way it accepts the output of
            // Deflate.
            Assert.Equal(texto, UtilCryptography.Inflate(UtilCryptography.BytesToBase64(bytes)));
        }

        [Fact]
        public void InflateOfInputThatIsNotDeflateGivesEmptyText()
        {
            Assert.Equal("", UtilCryptography.Inflate(Convert.ToBase64String(Encoding.UTF8.GetBytes("esto no es deflate"))));
        }
    }
}

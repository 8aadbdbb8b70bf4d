using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace MDIEditor
{
    /// <summary>
    /// Holds a single key and takes the IV per call. The same IV must be supplied to Decrypt as was
    /// used for Encrypt.
    /// </summary>
    public class AesUtility
    {
        private readonly byte[] key;

        public AesUtility(string base64key)
        {
            // Throws FormatException for text that is not valid base64. The decoded key must be
            // 16, 24 or 32 bytes, or assigning it to the algorithm throws.
            key = Convert.FromBase64String(base64key);
        }

        /// <summary>
        /// Returns 16 bytes encoded as 24 base64 characters, which matches the 128-bit block size
        /// Encrypt and Decrypt use.
        /// </summary>
        public static string GenerateIV()
        {
            //Define the algorithm
            var aes = new RijndaelManaged();

            //Generate the IV
            aes.GenerateIV();

            //Return it encoded as a string
            return Convert.ToBase64String(aes.IV);
        }

        /// <summary>
        /// The mode and padding are the defaults, CBC with PKCS7. A 5-byte UTF-8 input gives 16
        /// bytes of output, and a 16-byte input gives 32.
        /// </summary>
        public string Encrypt(string plainString, string base64IV)
        {
            //Define the algorithm
            var aes = new RijndaelManaged()
            {
                //Copy in the settings
                BlockSize = 128,
                Key = key,

                //Set this before encrypting
                IV = Convert.FromBase64String(base64IV)
            };

            //Create the encryptor
            var encryptor = aes.CreateEncryptor();

            //Generate the encrypted bytes
            var plainBytes = Encoding.UTF8.GetBytes(plainString);
            // BlockSize is set before IV in the initializer, so the IV must be exactly 16 bytes.
            var encryptedBytes = encryptor.TransformFinalBlock(plainBytes, 0, plainBytes.Length);


            return Convert.ToBase64String(encryptedBytes);

        }


        /// <summary>
        /// A wrong key or IV usually makes the padding check fail with CryptographicException
        /// rather than return text.
        /// </summary>
        public string Decrypt(string base64Encrypted, string base64IV)
        {
            //Define the algorithm
            var aes = new RijndaelManaged()
            {
                //Copy in the settings
                BlockSize = 128,
                Key = key,

                //Set this before decrypting
                IV = Convert.FromBase64String(base64IV)
            };

            //Create the decryptor
            var decryptor = aes.CreateDecryptor();

            //Convert from base64 to actual encrypted bytes
            var encryptedBytes = Convert.FromBase64String(base64Encrypted);

            //Decrypt and parse into a string
            var plainBytes = decryptor.TransformFinalBlock(encryptedBytes, 0, encryptedBytes.Length);


            return Encoding.UTF8.GetString(plainBytes);

        }

        /// <summary>
        /// Returns 32 random bytes encoded as 44 base64 characters, suitable for the constructor.
        /// </summary>
        public static string GenerateNewKey()
        {
            //Define our algorithm
            var aes = new RijndaelManaged()
            {
                //Set our algorithm options to what the code expects
                Mode = CipherMode.CBC,
                KeySize = 256,
                BlockSize = 128
            };

            //Generate the key
            aes.GenerateKey();

            //Return it in a usable format
            return Convert.ToBase64String(aes.Key);
        }


        /// <summary>
        /// Gives the same result as GenerateIV, 16 bytes, but is an instance method.
        /// </summary>
        public string GenerateNewIv()
        {
            //Define our algorithm
            var aes = new RijndaelManaged()
            {
                //Set our algorithm options to what the code expects
                Mode = CipherMode.CBC,
                KeySize = 256,
                BlockSize = 128
            };

            //Generate the IV
            aes.GenerateIV();

            //Return it in a usable format
            return Convert.ToBase64String(aes.IV);
        }
    }
}

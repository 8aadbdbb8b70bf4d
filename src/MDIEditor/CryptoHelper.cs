namespace MDIEditor
{
    /// <summary>
    /// Encrypts the login password with one fixed key and IV, so the same text always gives the
    /// same cipher text (the login compares it) and configuration.cnf gives the password back.
    /// </summary>
    public static class CryptoHelper
    {
        private const string key = "IHLINsZp7XAQlI7h1hAI4Lr534D0uzNOFc3ywO7qjUc=";
        private const string iv = "WTl2XoDg2oVLl9ZmtIbRJw==";

        public static string EncryptData(string plainText)
        {
            return new AesUtility(key).Encrypt(plainText, iv);
        }

        public static string DecryptData(string cipherText)
        {
            return new AesUtility(key).Decrypt(cipherText, iv);
        }
    }
}

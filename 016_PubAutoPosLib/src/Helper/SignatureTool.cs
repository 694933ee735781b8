using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace PubAutoPosLib.Helper
{
    /// <summary>
    /// 加解密与验签
    /// </summary>
    public static class SignatureTool
    {
        /// <summary>
        /// AES加密(CBC, PKCS7)，密钥与向量按字符集取字节，结果Base64
        /// </summary>
        public static string AESEncrypt(string content, string charset, string key, string iv)
        {
            Encoding encoding = Encoding.GetEncoding(charset);
            using (var aes = CreateAes(encoding, key, iv))
            using (var encryptor = aes.CreateEncryptor())
            {
                byte[] data = encoding.GetBytes(content);
                return Convert.ToBase64String(encryptor.TransformFinalBlock(data, 0, data.Length));
            }
        }

        /// <summary>
        /// AES解密，与 AESEncrypt 对应
        /// </summary>
        public static string AESDecrypt(string content, string charset, string key, string iv)
        {
            Encoding encoding = Encoding.GetEncoding(charset);
            using (var aes = CreateAes(encoding, key, iv))
            using (var decryptor = aes.CreateDecryptor())
            {
                byte[] data = Convert.FromBase64String(content);
                return encoding.GetString(decryptor.TransformFinalBlock(data, 0, data.Length));
            }
        }

        /// <summary>
        /// RSA验签(PKCS#1 v1.5)，公钥为Base64的X.509 SubjectPublicKeyInfo(keyFromFile时为公钥文件路径)，签名为Base64
        /// </summary>
        public static bool RSACheckContent(string content, string sign, string publicKey, string charset, string signType, bool keyFromFile)
        {
            string key = keyFromFile ? File.ReadAllText(publicKey).Trim() : publicKey;
            using (var rsa = new RSACryptoServiceProvider())
            {
                rsa.ImportParameters(fendeVel.Infrastructure.SignatureTool.ReadPublicKey(Convert.FromBase64String(key)));
                return rsa.VerifyData(Encoding.GetEncoding(charset).GetBytes(content), signType, Convert.FromBase64String(sign));
            }
        }

        private static Aes CreateAes(Encoding encoding, string key, string iv)
        {
            var aes = Aes.Create();
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;
            aes.Key = encoding.GetBytes(key);
            aes.IV = encoding.GetBytes(iv);
            return aes;
        }
    }
}

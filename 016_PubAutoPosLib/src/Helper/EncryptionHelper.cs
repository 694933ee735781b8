using System;
using System.Security.Cryptography;
using System.Text;

namespace PubAutoPosLib.Helper
{
    /// <summary>
    /// 数据传输加密：SQL透传请求正文的编码，服务端按同一约定解码。
    /// 约定：UTF-8 文本，AES-128-CBC(PKCS7)，密钥/向量为下列16字节ASCII，结果Base64(不含引号与反斜杠，可直接放入JSON字符串)。
    /// </summary>
    public static class EncryptionHelper
    {
        private const string TransKey = "PubAutoPosLib.DT";
        private const string TransIV = "PubAutoPosLib.IV";

        /// <summary>
        /// AES编码
        /// </summary>
        public static string EncodeAES(string content)
        {
            using (var aes = Aes.Create())
            {
                aes.Mode = CipherMode.CBC;
                aes.Padding = PaddingMode.PKCS7;
                aes.Key = Encoding.ASCII.GetBytes(TransKey);
                aes.IV = Encoding.ASCII.GetBytes(TransIV);
                using (var encryptor = aes.CreateEncryptor())
                {
                    byte[] data = Encoding.UTF8.GetBytes(content ?? "");
                    return Convert.ToBase64String(encryptor.TransformFinalBlock(data, 0, data.Length));
                }
            }
        }
    }
}

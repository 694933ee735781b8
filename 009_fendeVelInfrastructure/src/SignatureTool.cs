/*
 * Encrypts text with an RSA public key passed as Base64 DER. ReadPublicKey walks the DER structure
 * with ReadHeader and ReadInteger, which share a position counter passed by ref, to pull out the
 * modulus and exponent. RSAEncrypt then encrypts the encoded text chunk by chunk and joins the
 * cipher blocks.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace fendeVel.Infrastructure
{
    /// <summary>
    /// 签名与加密.
    /// </summary>
    public static class SignatureTool
    {
        /// <summary>
        /// RSA公钥加密(PKCS#1 v1.5)，公钥为Base64的X.509 SubjectPublicKeyInfo，按117字节分段，结果Base64.
        /// </summary>
        public static string RSAEncrypt(string content, string publicKey, string charset, bool keyFromFile)
        {
            using (var rsa = new RSACryptoServiceProvider())
            {
                rsa.ImportParameters(ReadPublicKey(Convert.FromBase64String(publicKey)));
                byte[] data = Encoding.GetEncoding(charset).GetBytes(content);
                // PKCS#1 v1.5 padding takes 11 bytes, so a 1024-bit key gives 128 - 11 = 117
                // plaintext bytes per chunk.
                int block = rsa.KeySize / 8 - 11;
                var output = new System.IO.MemoryStream();
                // A 300-byte input is split into 117, 117 and 66 bytes, and each chunk gives a
                // full 128-byte block, so the output is 384 bytes.
                for (int i = 0; i < data.Length; i += block)
                {
                    byte[] part = new byte[Math.Min(block, data.Length - i)];
                    Array.Copy(data, i, part, 0, part.Length);
                    byte[] enc = rsa.Encrypt(part, false);
                    output.Write(enc, 0, enc.Length);
                }
                return Convert.ToBase64String(output.ToArray());
            }
        }

        /// <summary>
        /// 读取DER编码的SubjectPublicKeyInfo中的模数与指数.
        /// </summary>
        public static RSAParameters ReadPublicKey(byte[] der)
        {
            int pos = 0;
            ReadHeader(der, ref pos, 0x30);           // SubjectPublicKeyInfo
            int algorithmLength = ReadHeader(der, ref pos, 0x30);
            // Adding the header's length skips the whole AlgorithmIdentifier without parsing it.
            pos += algorithmLength;                   // AlgorithmIdentifier (skipped)
            ReadHeader(der, ref pos, 0x03);           // BIT STRING
            // The first byte of a BIT STRING's content counts its unused bits and is not part of
            // the key.
            pos++;                                    // unused bits
            ReadHeader(der, ref pos, 0x30);           // RSAPublicKey
            byte[] modulus = ReadInteger(der, ref pos);
            byte[] exponent = ReadInteger(der, ref pos);
            return new RSAParameters { Modulus = modulus, Exponent = exponent };
        }

        private static int ReadHeader(byte[] der, ref int pos, byte tag)
        {
            // Moves pos past the tag and the length bytes, so on return pos points at the content.
            if (der[pos++] != tag) throw new CryptographicException("公钥格式错误");
            int len = der[pos++];
            // Long form: the low bits give the number of length bytes that follow, so 0x82 0x01
            // 0x0A gives a length of 266.
            if (len > 0x80)
            {
                int count = len - 0x80;
                len = 0;
                for (int i = 0; i < count; i++) len = (len << 8) | der[pos++];
            }
            return len;
        }

        private static byte[] ReadInteger(byte[] der, ref int pos)
        {
            int len = ReadHeader(der, ref pos, 0x02);
            int start = pos;
            // pos moves past the full encoded integer before the leading zeros are trimmed, so the
            // next read starts in the right place.
            pos += len;
            // Strips the leading zero sign byte that DER adds before a modulus with its high bit
            // set, and keeps at least one byte.
            while (len > 1 && der[start] == 0) { start++; len--; }
            byte[] value = new byte[len];
            Array.Copy(der, start, value, 0, len);
            return value;
        }
    }
}

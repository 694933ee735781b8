// Part of the web-API stand-in (stubs/eShopServer): stands in for the licence server (UAC) that 016 PubAutoPosLib
// BLL/License/LicenseService talks to. The real one cannot be had, so this one REFUSES every request, always:
//   POST {url}/procode/rtm/LicenseService.asmx/LockRegisterV2 (LOGIN/ONLINE/LOGOUT) → <string> holding the client's
//        AES form (Base64, GB2312, the key/IV as LicenseService carries them) of {"Code":1,"Message":…,"Data":null};
//        LicenseService turns Code≠0 into the message (Login) or false (Online). No request is read: nothing decrypted.
//   POST …/GetGrantInfoSoftV2 → <string> holding {"Code":1,"Message":…,"Data":null} (GrantInfo fails).
//   GET  …/TestConnection, POST …/KZFunCheck → <boolean>false</boolean>.
// Nothing is signed: a refusal is answered before LicenseService checks a signature.
using System;
using System.Net;
using System.Security;
using System.Security.Cryptography;
using System.Text;

namespace eShopServer
{
    public class LicenseController
    {
        const string Path = "/procode/rtm/LicenseService.asmx/";
        /// <summary>The AES key/IV as 016 LicenseService carries them (placeholders there; used here only to encrypt the refusal).</summary>
        const string ClientAesKey = "YOUR_AES_KEY_16B";
        const string ClientAesIV = "YOUR_AES_IV_16BY";
        const string RefusalMessage = "未授权：授权服务不可用(本机为授权服务替身，一律拒绝)";

        public static void RegisterPaths()
        {
            Dispatcher.MapPath(Path + "LockRegisterV2", (c, body) => Xml("string", Encrypt(Refusal())));
            Dispatcher.MapPath(Path + "GetGrantInfoSoftV2", (c, body) => Xml("string", Refusal()));
            Dispatcher.MapPath(Path + "TestConnection", (c, body) => Xml("boolean", "false"));
            Dispatcher.MapPath(Path + "KZFunCheck", (c, body) => Xml("boolean", "false"));
        }

        static string Refusal()
        {
            return "{\"Code\":1,\"Message\":\"" + RefusalMessage + "\",\"Data\":null}";
        }

        static object Xml(string element, string text)
        {
            return new RawReply("<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n<" + element + " xmlns=\"http://tempuri.org/\">"
                + SecurityElement.Escape(text) + "</" + element + ">") { ContentType = "text/xml; charset=utf-8" };
        }

        static string Encrypt(string text)
        {
            Encoding gb = Encoding.GetEncoding("GB2312");
            using (var aes = Aes.Create())
            {
                aes.Mode = CipherMode.CBC;
                aes.Padding = PaddingMode.PKCS7;
                aes.Key = gb.GetBytes(ClientAesKey);
                aes.IV = gb.GetBytes(ClientAesIV);
                using (var encryptor = aes.CreateEncryptor())
                {
                    byte[] bytes = gb.GetBytes(text);
                    return Convert.ToBase64String(encryptor.TransformFinalBlock(bytes, 0, bytes.Length));
                }
            }
        }
    }
}

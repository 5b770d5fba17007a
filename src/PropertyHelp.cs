/*
 * Converts strings both ways with two independent pairs of methods. An instance pair XORs each
 * character with a repeating key and reverses each half of the result. A static pair encrypts text
 * with Triple DES to Base64 and back, using the key and IV held in the class constants. Each
 * method undoes its partner: ReverseAndXor undoes XorAndReverse, and DecryptText undoes
 * EncryptText. No state is kept between calls.
 */
using System;
using System.IO;
using System.Security.Cryptography;


namespace BelleRia
{
    public class PropertyHelp
    {
        /// <summary>
        /// Both constants are Base64 text that is decoded on every call, and EncryptText and
        /// DecryptText must use the same pair for a round trip to succeed.
        /// </summary>
        private const string SK = "Ul+JDHrHw3mJxLM7k0gLB6QFI9Puo+kP";
        private const string IV = "J2Q+ameXQDI=";

        public PropertyHelp()
        { }

        /// <summary>
        /// 安全转换
        /// </summary>
        /// <param name="sData"></param>
        /// <param name="ss"></param>
        /// <returns></returns>
        internal string XorAndReverse(string sData, string ss)
        {
            char[] charData = sData.ToCharArray();
            int length = charData.Length;
            char[] charkey = ss.ToCharArray();
            char[] charWord = new char[length];
            char[] charCmd = new char[length];

            // key walks through the key characters cyclically, so with a three-character key the
            // character at position 4 is XORed with charkey[1].
            int key = 0;
            for (int i = 0; i < length; i++)
            {
                charWord[i] = Convert.ToChar(charData[i] ^ charkey[key]);
                key++;
                if (key == charkey.Length)
                {
                    key = 0;
                }
            }
            // Each half is reversed within its own half and written into charCmd, so XORed "abcd"
            // becomes "badc"; reversing the halves twice restores the order.
            if (length % 2 == 0)
            {
                int mid = length / 2;
                for (int i = 0; i < mid; i++)
                {
                    charCmd[i] = charWord[mid - i - 1];
                    charCmd[mid + i] = charWord[mid + mid - i - 1];
                }
            }
            return new string(charCmd);
        }

        /// <summary>
        /// 安全转换
        /// </summary>
        /// <param name="sData"></param>
        /// <param name="ss"></param>
        /// <returns></returns>
        internal string ReverseAndXor(string sData, string ss)
        {
            char[] charData = sData.ToCharArray();
            int length = charData.Length;
            char[] charkey = ss.ToCharArray();
            char[] charWord = new char[length];
            char[] charEncrypt = new char[length];
            int key = 0;
            // Applies the same half reversal first and the same cyclic XOR second, the reverse
            // order of XorAndReverse; because XOR with the same key character cancels,
            // ReverseAndXor(XorAndReverse(s, k), k) returns s when s has even length.
            if (length % 2 == 0)
            {
                int mid = length / 2;

                for (int i = 0; i < mid; i++)
                {
                    charWord[i] = charData[mid - i - 1];
                    charWord[mid + i] = charData[mid + mid - i - 1];
                }
            }

            for (int i = 0; i < length; i++)
            {
                charEncrypt[i] = Convert.ToChar(charWord[i] ^ charkey[key]);
                key++;
                if (key == charkey.Length)
                {
                    key = 0;
                }
            }

            return new string(charEncrypt);
        }

        /// <summary>
        /// 加密方法
        /// </summary>
        /// <param name="Data"></param>
        /// <returns></returns>
        public static string EncryptText(string Data)
        {
            // 设置密钥及密钥向量
            Byte[] byKey = Convert.FromBase64String(SK);
            Byte[] byIV = Convert.FromBase64String(IV);

            MemoryStream ms = new MemoryStream();
            CryptoStream cs = new CryptoStream(ms, new TripleDESCryptoServiceProvider().CreateEncryptor(byKey, byIV), CryptoStreamMode.Write);
            // StreamWriter encodes Data as UTF-8 before the encryptor sees it, and the
            // StreamReader in DecryptText reads it back as UTF-8.
            StreamWriter sw = new StreamWriter(cs);
            sw.Write(Data);
            sw.Flush();
            // FlushFinalBlock pads and writes the last cipher block; without it the output would
            // be cut short and could not be decrypted.
            cs.FlushFinalBlock();
            sw.Flush();
            // GetBuffer can return more bytes than were written, so only the first ms.Length bytes
            // are encoded.
            return Convert.ToBase64String(ms.GetBuffer(), 0, (int)ms.Length);
        }

        /// <summary>
        /// 解密方法
        /// </summary>
        /// <param name="Data"></param>
        /// <returns></returns>
        public static string DecryptText(string Data)
        {
            string outdata = null;
            try
            {
                // Null input returns an empty string instead of throwing.
                if (Data != null)
                {
                    // 设置密钥及密钥向量
                    Byte[] byKey = Convert.FromBase64String(SK);
                    Byte[] byIV = Convert.FromBase64String(IV);
                    Byte[] encryptedData = Convert.FromBase64String(Data);
                    MemoryStream ms = new MemoryStream(encryptedData);
                    CryptoStream cs = new CryptoStream(ms, new TripleDESCryptoServiceProvider().CreateDecryptor(byKey, byIV), CryptoStreamMode.Read);

                    StreamReader sr = new StreamReader(cs);
                    string val = sr.ReadToEnd();
                    sr.Close();
                    cs.Close();
                    ms.Close();
                    outdata = val;
                }
                else
                {
                    outdata = string.Empty;
                }
            }
            catch (Exception)
            {
                // Any failure, such as input that is not Base64 or was not encrypted with this
                // key, returns the input unchanged.
                outdata = Data;
            }

            return outdata;
        }
    }
}

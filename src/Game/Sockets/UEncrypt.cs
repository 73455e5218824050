/*
 * Turns strings into Base64 AES ciphertext and back. Encrypt encodes the text as UTF-8, encrypts
 * it in CBC mode with zero padding and then Base64-encodes it. Decrypt reverses those steps with
 * the same settings, so it recovers text only when it was made by Encrypt with the same pri_key.
 * Two private helpers convert byte arrays to hex text and back.
 */
using System;
using System.Text;
using System.Security.Cryptography;

namespace Game.Sockets
{
    public class UEncrypt
    {
        /// <summary> 
        /// AES加密 
        /// </summary> 
        /// <param name="toEncrypt">加密数据</param> 
        /// <returns>加密后的数据</returns> 
        static string pri_key = "PLACEHOLDER_KEY!";
        public static string Encrypt(string toEncrypt)
        {
            // The ASCII bytes of pri_key are used as both the key and the IV. Since the IV must be
            // 16 bytes, pri_key must be exactly 16 ASCII characters.
            var key = Encoding.ASCII.GetBytes(pri_key);
            var toEncryptArray = Encoding.UTF8.GetBytes(toEncrypt);
            #region Test-查看配置参数是否正确
            StringBuilder hecChar = new StringBuilder();
            for (int ii = 0; ii < toEncryptArray.Length; ++ii)
            {
                hecChar.Append(toEncryptArray[ii]);
            }
            #endregion

            var rDel = Aes.Create();
            rDel.Key = key;
            rDel.IV = key;
            rDel.Mode = System.Security.Cryptography.CipherMode.CBC;
            // Zero padding fills the last 16-byte block with zeros. A 5-byte input becomes 16
            // bytes, which is 24 Base64 characters, while a 16-byte input gets no extra block.
            rDel.Padding = System.Security.Cryptography.PaddingMode.Zeros;

            var cTransform = rDel.CreateEncryptor();
            var resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);

            string encryptResult = Convert.ToBase64String(resultArray);

            return encryptResult;
        }

        /// <summary> 
        /// AES 解密 
        /// </summary> 
        /// <param name="toEncrypt">解密数据</param> 
        /// <returns>解密后的数据</returns> 
        public static string Decrypt(string toEncrypt)
        {

            var key = Encoding.ASCII.GetBytes(pri_key);
            var rDel = Aes.Create();
            rDel.Key = key;
            rDel.IV = key;
            rDel.Mode = System.Security.Cryptography.CipherMode.CBC;
            rDel.Padding = System.Security.Cryptography.PaddingMode.Zeros;

            var cTransform = rDel.CreateDecryptor();
            var resultArray = cTransform.TransformFinalBlock(Convert.FromBase64String(toEncrypt), 0, Convert.FromBase64String(toEncrypt).Length);

            // Padding zeros are not removed on decrypt, so the result can end in '\0' characters.
            string decryptResult = Encoding.UTF8.GetString(resultArray);
            return decryptResult;
        }

        /// <summary>
        /// Writes each byte as two uppercase hex digits and stops after 65535 bytes. For example,
        /// {0x0A, 0xFF} gives "0AFF", and null gives an empty string.
        /// </summary>
        static string Hex_2To16(byte[] bytes)
        {
            string returnStr = string.Empty;
            int temp = 65535;
            if (bytes != null)
            {
                System.Text.StringBuilder builder = new System.Text.StringBuilder();
                if (bytes.Length < temp) temp = bytes.Length;
                for (int i = 0; i < temp; i++)
                {
                    builder.Append(bytes[i].ToString("X2"));
                }
                returnStr = builder.ToString();
            }
            return returnStr;
        }

        /// <summary>
        /// Parses each two-character pair in base 16, so "0AFF" gives {10, 255}.
        /// </summary>
        static byte[] Hex_16To2(string hexString)
        {
            if (hexString.Length % 2 != 0)
                hexString += " ";
            byte[] returnBytes = new byte[hexString.Length / 2];
            for (int i = 0; i < returnBytes.Length; i++)
                returnBytes[i] = Convert.ToByte(hexString.Substring(i * 2, 2), 16);
            return returnBytes;
        }

    }
}

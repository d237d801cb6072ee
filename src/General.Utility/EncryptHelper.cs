/*
 * Encrypts and decrypts UTF-8 text with AES under a key and IV fixed in the class, carrying
 * ciphertext as Base64. Both directions build their cipher through CreateAes, so text produced by
 * AESEncrypt on one instance decrypts with AESDecrypt on any other.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace General.Utility
{
    /// <summary>
    /// AES加解密：明文(UTF-8) 加密后转为Base64字符串，解密失败时返回空字符串
    /// </summary>
    public class EncryptHelper
    {
        //AES密钥(32字节)和初始向量(16字节)
        private const string AES_KEY = "Trl#EtcInvo$2019@Reg!Kp7Qz%Wm3Xa";
        /// <summary>
        /// Encoded as UTF-8, the key string must give 32 bytes and the IV 16 bytes (one AES block);
        /// any non-ASCII character changes the byte count and makes the Key or IV setter throw.
        /// </summary>
        private const string AES_IV = "Iv@EtcTrl#8Rn2Zp";

        /// <summary>
        /// AES加密
        /// </summary>
        /// <param name="plainText">明文</param>
        /// <returns>Base64格式的密文</returns>
        public string AESEncrypt(string plainText)
        {
            // A null plaintext is not caught here: Encoding.GetBytes throws ArgumentNullException
            // to the caller.
            byte[] plainBytes = Encoding.UTF8.GetBytes(plainText);
            using (Aes aes = CreateAes())
            using (ICryptoTransform encryptor = aes.CreateEncryptor())
            {
                // PKCS7 always adds 1 to 16 bytes: a 5-byte plaintext gives 16 cipher bytes (24
                // Base64 characters), a 16-byte plaintext gives 32.
                byte[] cipherBytes = encryptor.TransformFinalBlock(plainBytes, 0, plainBytes.Length);
                return Convert.ToBase64String(cipherBytes);
            }
        }

        /// <summary>
        /// AES解密
        /// </summary>
        /// <param name="cipherText">Base64格式的密文</param>
        /// <returns>明文；密文无效时返回空字符串</returns>
        public string AESDecrypt(string cipherText)
        {
            if (string.IsNullOrEmpty(cipherText))
            {
                return string.Empty;
            }
            try
            {
                byte[] cipherBytes = Convert.FromBase64String(cipherText);
                using (Aes aes = CreateAes())
                using (ICryptoTransform decryptor = aes.CreateDecryptor())
                {
                    byte[] plainBytes = decryptor.TransformFinalBlock(cipherBytes, 0, cipherBytes.Length);
                    return Encoding.UTF8.GetString(plainBytes);
                }
            }
            catch (Exception)
            {
                // Bad Base64, a wrong length and bad padding all end here, so callers cannot tell
                // corrupt input from an empty plaintext.
                return string.Empty;
            }
        }

        /// <summary>
        /// 使用固定的密钥和向量创建AES(CBC模式，PKCS7填充)
        /// </summary>
        private Aes CreateAes()
        {
            Aes aes = Aes.Create();
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;
            aes.Key = Encoding.UTF8.GetBytes(AES_KEY);
            aes.IV = Encoding.UTF8.GetBytes(AES_IV);
            return aes;
        }
    }
}

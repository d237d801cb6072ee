/*
 * Decrypts Base64 ciphertext with an RSA private key through Bouncy Castle, using PKCS#1 v1.5
 * padding. The input is split into key-sized blocks, and the plaintext from each block is joined
 * before decoding with the named charset. Any failure is printed and yields an empty string.
 */
using System;
using System.IO;
using System.Text;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Encodings;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Security;

namespace rsaHelper
{
    /// <summary>
    /// RSA解密（PKCS#1 v1.5填充，PKCS#8格式私钥）
    /// </summary>
    public class RSACrypt
    {
        /// <summary>
        /// 私钥解密：密文为Base64格式，按密钥长度分段解密
        /// </summary>
        /// <param name="data">Base64格式的密文</param>
        /// <param name="privateKey">Base64格式的PKCS#8私钥</param>
        /// <param name="charset">明文编码，如"UTF-8"</param>
        /// <returns>明文；解密失败返回空字符串</returns>
        public static string decryptData(string data, string privateKey, string charset)
        {
            try
            {
                // privateKey must be Base64 of a DER PKCS#8 key; PEM text with its header lines
                // fails Base64 decoding.
                AsymmetricKeyParameter priKey = PrivateKeyFactory.CreateKey(Convert.FromBase64String(privateKey));
                IAsymmetricBlockCipher cipher = new Pkcs1Encoding(new RsaEngine());
                // false selects decryption.
                cipher.Init(false, priKey);
                byte[] dataBytes = Convert.FromBase64String(data);
                //每段密文长度 = 密钥长度 / 8
                int blockSize = cipher.GetInputBlockSize();
                using (MemoryStream ms = new MemoryStream())
                {
                    for (int offset = 0; offset < dataBytes.Length; offset += blockSize)
                    {
                        // Math.Min only shortens the final block, when the ciphertext length is
                        // not a multiple of the block size.
                        int len = Math.Min(blockSize, dataBytes.Length - offset);
                        byte[] block = cipher.ProcessBlock(dataBytes, offset, len);
                        ms.Write(block, 0, block.Length);
                    }
                    // The bytes are decoded once after joining, so a multi-byte character split
                    // across blocks still decodes; an unknown charset name throws and is caught.
                    return Encoding.GetEncoding(charset).GetString(ms.ToArray());
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("RSA解密失败:" + ex.Message);
                return string.Empty;
            }
        }
    }
}

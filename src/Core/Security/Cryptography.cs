/*
 * Encrypts strings with AES into Base64 text and decrypts them back. Both directions build the AES
 * key and initialization vector from the same key string: its UTF-8 bytes are fitted to each
 * required length by ResizeBytesArray. Text therefore decrypts only with the key string that
 * encrypted it. Plaintext travels as UTF-8 through a CryptoStream in both directions.
 */
using System;
using System.Text;
using System.Security.Cryptography;

namespace Taldario.Core.Security
{
    public class Cryptography
    {
        /// <summary>
        /// 指定の文字列⇒暗号化文字列(AES)
        /// </summary>
        public static string EncryptString(string str, string key)
        {
            // 暗号化する文字列をbyteに変換する
            byte[] buffer = Encoding.UTF8.GetBytes(str);

            // 暗号化関連 
            AesCryptoServiceProvider aes = new AesCryptoServiceProvider();

            // キーを設定 
            byte[] pswd = Encoding.UTF8.GetBytes(key);
            // The target length is taken from the key the provider generated on creation, which
            // the resized key then replaces. For example, the 6-byte key text "abcdef" becomes
            // those 6 bytes followed by zeros.
            aes.Key = ResizeBytesArray(pswd, aes.Key.Length);
            // The IV is 16 bytes, the AES block size. Key text longer than 16 bytes is therefore
            // folded by XOR for the IV, even when it still fits the key without folding.
            aes.IV = ResizeBytesArray(pswd, aes.IV.Length);

            // 暗号化する 
            byte[] result;
            using (aes)
            using (System.IO.MemoryStream mStream = new System.IO.MemoryStream())
            {
                using (ICryptoTransform transform = aes.CreateEncryptor())
                using (CryptoStream cStream = new CryptoStream(mStream, transform,
                    CryptoStreamMode.Write))
                {
                    cStream.Write(buffer, 0, buffer.Length);
                    // Flushしてバッファのデータをストリームに書き出す 
                    cStream.FlushFinalBlock();

                    // The stream is read only after FlushFinalBlock has written the padded last
                    // block. With the default PKCS7 padding, a 5-byte input becomes one 16-byte
                    // block and an exact 16-byte input becomes two blocks.
                    result = mStream.ToArray();
                }
            }

            // Base64 lets the binary ciphertext be stored as text; a 16-byte result becomes 24
            // characters, which is the form DecryptString expects.
            return Convert.ToBase64String(result);
        }


        /// <summary>
        /// 指定の暗号化文字列⇒文字列(AES)
        /// </summary>
        public static string DecryptString(string str, string key)
        {
            // 戻り値用 
            string result = string.Empty;

            // 暗号化関連 
            AesCryptoServiceProvider aes = new AesCryptoServiceProvider();

            // キーを設定 
            byte[] pswd = Encoding.UTF8.GetBytes(key);
            // The key and IV must be rebuilt exactly as EncryptString builds them, from the same
            // key string, for the ciphertext to decrypt.
            aes.Key = ResizeBytesArray(pswd, aes.Key.Length);
            aes.IV = ResizeBytesArray(pswd, aes.IV.Length);

            // 暗号化された文字列をbyteに変換する 
            byte[] buffer =Convert.FromBase64String(str);

            // 複合化する 
            using (aes)
            using (System.IO.MemoryStream mStream = new System.IO.MemoryStream(buffer))
            {
                // Text that is not Base64 has already thrown FormatException above. Exceptions
                // raised during decryption are not caught here either; they reach the caller.
                using (ICryptoTransform transform = aes.CreateDecryptor())
                using (CryptoStream cStream = new CryptoStream(mStream, transform,
                    CryptoStreamMode.Read))
                {
                    using (System.IO.StreamReader sr = new System.IO.StreamReader(cStream,
                        Encoding.UTF8))
                    {
                        // ReadToEnd pulls the bytes through the decryptor, which removes the
                        // padding, and decodes them as UTF-8, the reverse of EncryptString.
                        result = sr.ReadToEnd();
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// 指定の値 ⇒ 指定のサイズ(8, 16, 24, 32)に成型
        /// </summary>
        /// <param name="bytes">成形したい値</param>
        /// <param name="newSize">変更後の値のサイズ</param>
        /// <returns>成形後 値</returns>
        /// <remarks>鍵・初期化ベクトルの為の汎用メソッド</remarks>
        private static byte[] ResizeBytesArray(byte[] bytes, int newSize)
        {
            byte[] newBytes = new byte[newSize];

            // 指定の値のbyte数が上限を超えていない場合、配列の先頭からコピー
            if (bytes.Length <= newSize)
            {
                for (int i = 0; i < bytes.Length; i++)
                    newBytes[i] = bytes[i];
            }
            else
            {
                // 指定の値のbyte数が上限を超えている場合、規定byte数毎にXORをとっていく
                int pos = 0;
                // Longer input wraps around, with each byte XORed into the next position in turn.
                // For example, 20 bytes fitted into 16 fill positions 0–15, and then bytes 16–19
                // are XORed into positions 0–3.
                for (int i = 0; i < bytes.Length; i++)
                {
                    newBytes[pos++] ^= bytes[i];
                    if (pos >= newBytes.Length)
                        pos = 0;
                }
            }
            return newBytes;
        }
    }
}

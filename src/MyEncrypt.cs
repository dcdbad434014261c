/*
 * Encrypts and decrypts strings with AES in ECB mode with PKCS7 padding, under the key in
 * g_keyStr. Text moves through UTF-8 bytes on one side and Base64 on the other. Decryption
 * reverses Encryption only when both use the same key.
 */
using System;
using System.Security.Cryptography;
using System.Text;

public class MyEncrypt
{
    /// <summary>
    /// Its UTF-8 form must be 16, 24 or 32 bytes long, or assigning the Rijndael key throws.
    /// </summary>
    public static String g_keyStr = "REPLACE_WITH_32_BYTE_SECRET_KEY!";

    public static string Encryption(string input)
    {
        return ConductEncryption(input, g_keyStr);
    }

    public static string Decryption(string rawStr)
    {
        return ConductDecrypt(rawStr, g_keyStr);
    }

    /// <summary>  
    /// 利用AES算法加密 ECB  
    /// </summary>  
    /// <param name="_input">需要加密字符串</param>  
    /// <param name="_keyValue">密匙</param>  
    /// <returns></returns>  
    private static string ConductEncryption(String _input, String _keyValue)
    {
        //1.定义AES长度类型  
        byte[] byteKey = Encoding.UTF8.GetBytes(_keyValue);
        //2.初始化加密服务类  
        RijndaelManaged _Aes = new RijndaelManaged()
        {
            Key = byteKey,
            Mode = CipherMode.ECB,
            Padding = PaddingMode.PKCS7
        };
        //3.数据准备  
        ICryptoTransform _Encryptor = _Aes.CreateEncryptor();
        // ECB uses no IV, so equal inputs always give equal output. PKCS7 pads to 16-byte blocks:
        // 5 input bytes become 16 bytes (24 Base64 characters), and 16 bytes become 32 (44
        // characters).
        byte[] inputBytes = Encoding.UTF8.GetBytes(_input);
        //4.获取加密后的密文字符  
        byte[] encryptBytes = _Encryptor.TransformFinalBlock(inputBytes, 0, inputBytes.Length);
        return Convert.ToBase64String(encryptBytes, 0, encryptBytes.Length);
    }

    /// <summary>  
    /// 利用AES算法解密  
    /// </summary>  
    /// <param name="_valueDense">待解密的字符信息 </param>  
    /// <param name="_keyValue">密匙</param>  
    /// <returns></returns>  
    private static string ConductDecrypt(string _valueDense, string _keyValue)
    {
        //1.定义AES长度类型  
        byte[] byteKey = Encoding.UTF8.GetBytes(_keyValue);
        //2.初始化要使用的AES方法  
        RijndaelManaged _Aes = new RijndaelManaged()
        {
            Key = byteKey,
            Mode = CipherMode.ECB,
            Padding = PaddingMode.PKCS7
        };
        //3.数据准备  
        ICryptoTransform _Decryptor = _Aes.CreateDecryptor();
        // Malformed Base64 throws FormatException here. A wrong key or altered data usually fails
        // the padding check below with CryptographicException.
        byte[] decryptBytes = Convert.FromBase64String(_valueDense);
        //4.转化为字符输出展现  
        byte[] basicBytes = _Decryptor.TransformFinalBlock(decryptBytes, 0, decryptBytes.Length);
        return Encoding.UTF8.GetString(basicBytes);
    }
}

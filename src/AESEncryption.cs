/*
 * Encrypts UTF-8 strings or raw bytes with Rijndael and decrypts the result back to bytes, using
 * the key string's UTF-8 bytes as the key, so that string must encode to a valid Rijndael key
 * length (16, 24 or 32 bytes). Before encrypting, each overload appends its own trailer: zero
 * bytes so that data length plus one is a multiple of 16, then one byte holding how many zero
 * bytes were added. The cipher's PKCS7 padding then adds a further full block. AESDecrypt undoes
 * the cipher, reads that last byte and trims the trailer, so it only pairs with these encrypt
 * methods and the same key string.
 */
using System;
using System.Security.Cryptography;

using System.Text;

using System.IO;

public class AESEncryption

{

    /// <summary>
    /// Shared by all three methods; decryption needs the same value that encryption used, or the
    /// first block comes out wrong.
    /// </summary>
    private static byte[] _iv = new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };



    /// <summary>

    /// AES加密算法  

    /// </summary>

    public static byte[] AESEncrypt(string plainText, string strKey)

    {

        SymmetricAlgorithm sa = Rijndael.Create();



        sa.Padding = PaddingMode.PKCS7;



        byte[] byteArray = Encoding.UTF8.GetBytes(plainText);

        // Worked example: 5 bytes gives remainder 6 and padLength 10, so the buffer is 16 bytes
        // with 10 in its last byte; 15 bytes gives remainder 0 and no filler.
        int remainder = (byteArray.Length + 1) % 16;

        int padLength = 0;

        if (remainder != 0)

        {

            padLength = 16 - remainder;

        }

        byte[] inputByteArray = new byte[byteArray.Length + 1 + padLength];

        System.Buffer.BlockCopy(byteArray, 0, inputByteArray, 0, byteArray.Length);

        // padLength is at most 15, so it fits in the single trailer byte that AESDecrypt reads
        // back.
        inputByteArray[inputByteArray.Length - 1] = Convert.ToByte(padLength);



        sa.Key = Encoding.UTF8.GetBytes(strKey);

        sa.IV = _iv;



        sa.Mode = CipherMode.CBC;



        System.IO.MemoryStream ms = new System.IO.MemoryStream();

        CryptoStream cs = new CryptoStream(ms, sa.CreateEncryptor(), CryptoStreamMode.Write);



        cs.Write(inputByteArray, 0, inputByteArray.Length);



        cs.FlushFinalBlock();



        var result = ms.ToArray();



        cs.Close();



        ms.Close();

        return result;

    }



    /// <summary> 

    /// AES加密 

    /// </summary> 

    /// <param name="inputByteArray">byte数组输入</param> 

    /// <param name="strKey">加密密钥</param> 

    /// <returns>加密后的结果</returns> 

    public static byte[] AESEncrypt(byte[] inputByteArray, string strKey)

    {

        SymmetricAlgorithm sa = Rijndael.Create();

        sa.Padding = PaddingMode.PKCS7;

        int remainder = (inputByteArray.Length + 1) % 16;



        int padLength = 0;

        if (remainder != 0)

        {

            padLength = 16 - remainder;

        }

        byte[] paddedByteArray = new byte[inputByteArray.Length + 1 + padLength];

        System.Buffer.BlockCopy(inputByteArray, 0, paddedByteArray, 0, inputByteArray.Length);

        paddedByteArray[paddedByteArray.Length - 1] = Convert.ToByte(padLength);





        sa.Key = Encoding.UTF8.GetBytes(strKey);

        // Mode is left at the Rijndael default, CBC, which is the same mode the string overload
        // sets, so both overloads decrypt the same way.
        sa.IV = _iv;

        System.IO.MemoryStream ms = new System.IO.MemoryStream();

        CryptoStream cs = new CryptoStream(ms, sa.CreateEncryptor(), CryptoStreamMode.Write);

        cs.Write(paddedByteArray, 0, paddedByteArray.Length);

        cs.FlushFinalBlock();

        byte[] result = ms.ToArray();

        cs.Close();

        ms.Close();

        return result;



    }





    /// <summary> 

    /// AES解密 

    /// </summary> 

    /// <param name="cipherText">byte数组输入</param> 

    /// <param name="strKey">解密密钥</param> 

    /// <returns>解密后的结果</returns> 

    public static byte[] AESDecrypt(byte[] cipherText, string strKey)

    {

        SymmetricAlgorithm sa = Rijndael.Create();

        sa.Key = Encoding.UTF8.GetBytes(strKey);

        sa.IV = _iv;

        sa.Padding = PaddingMode.PKCS7;

        byte[] inputByteArray = new byte[cipherText.Length];

        MemoryStream ms = new System.IO.MemoryStream(cipherText);

        CryptoStream cs = new CryptoStream(ms, sa.CreateDecryptor(), CryptoStreamMode.Read);

        int count = 0;

        int read;

        // Reads until the buffer is full or the stream ends. CryptoStream strips the PKCS7 block,
        // so count ends at the trailer-inclusive length.
        while (count < inputByteArray.Length && (read = cs.Read(inputByteArray, count, inputByteArray.Length - count)) > 0)

        {

            count += read;

        }

        // For count 16 with last byte 10, this keeps 5 bytes. Math.Max stops a trailer byte larger
        // than the data from producing a negative length.
        int padLength = count > 0 ? Convert.ToInt32(inputByteArray[count - 1]) : 0;

        var plainText = new byte[Math.Max(count - 1 - padLength, 0)];

        System.Buffer.BlockCopy(inputByteArray, 0, plainText, 0, plainText.Length);

        cs.Close();

        ms.Close();



        return plainText;

    }

}

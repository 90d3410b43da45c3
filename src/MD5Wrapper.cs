using System.Security.Cryptography;
using System.Text;
using UnityEngine;

/// <summary>
/// Each output byte becomes exactly two lower-case hex characters.
/// </summary>
[NotConverted, NotRenamed]
public static class MD5Wrapper
{
    /// <summary>
    /// Returns the MD5 hash of the UTF-8 bytes of a string as a lower-case hexadecimal string.
    /// </summary>
    /// <param name="strToEncrypt">The string to hash.</param>
    /// <returns>The 32-character hexadecimal hash.</returns>
    [NotRenamed]
    public static string Md5Sum(string strToEncrypt)
    {
        UTF8Encoding ue = new UTF8Encoding();
        // A null string throws here, before any hashing.
        byte[] bytes = ue.GetBytes(strToEncrypt);

        // hash bytes
        MD5CryptoServiceProvider md5Hasher = new MD5CryptoServiceProvider();
        byte[] hashBytes = md5Hasher.ComputeHash(bytes);

        // Convert the hashed bytes to a string (base 16)
        string hashString = string.Empty;

        for (int i = 0; i < hashBytes.Length; i++)
        {
            // Convert.ToString with base 16 drops the leading zero, so 0x0a gives "a"; padding
            // restores "0a".
            hashString += System.Convert.ToString(hashBytes[i], 16).PadLeft(2, '0');
        }

        return hashString.PadLeft(32, '0');
    }
}

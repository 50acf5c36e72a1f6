// Stand-in for the ZPlayerPrefs add-on (encrypted PlayerPrefs): each value is kept in
// UnityEngine.PlayerPrefs under a hashed key, AES-encrypted with a key derived from the password
// and salt given to Initialize, so it reads back only through the same pair.
using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public static class ZPlayerPrefs
{
    static byte[] key;

    public static void Initialize(string password, string salt)
    {
        key = Rfc2898DeriveBytes.Pbkdf2(password, Encoding.UTF8.GetBytes(salt), 1000, HashAlgorithmName.SHA256, 32);
    }

    static string StoredKey(string name)
    {
        return "z" + Convert.ToBase64String(HMACSHA256.HashData(key, Encoding.UTF8.GetBytes(name)));
    }

    public static void SetInt(string name, int value)
    {
        using (Aes aes = Aes.Create())
        {
            aes.Key = key;
            byte[] plain = Encoding.UTF8.GetBytes(value.ToString(CultureInfo.InvariantCulture));
            byte[] cipher = aes.EncryptCbc(plain, aes.IV);
            byte[] stored = new byte[aes.IV.Length + cipher.Length];
            aes.IV.CopyTo(stored, 0);
            cipher.CopyTo(stored, aes.IV.Length);
            PlayerPrefs.SetString(StoredKey(name), Convert.ToBase64String(stored));
        }
    }

    public static int GetInt(string name, int defaultValue = 0)
    {
        string stored = PlayerPrefs.GetString(StoredKey(name), null);
        if (stored == null) return defaultValue;
        byte[] data = Convert.FromBase64String(stored);
        using (Aes aes = Aes.Create())
        {
            aes.Key = key;
            byte[] plain = aes.DecryptCbc(data.AsSpan(16).ToArray(), data.AsSpan(0, 16).ToArray());
            return int.Parse(Encoding.UTF8.GetString(plain), CultureInfo.InvariantCulture);
        }
    }

    /// <summary>Writes the one PlayerPrefs store, plain values included.</summary>
    public static void Save()
    {
        PlayerPrefs.Save();
    }
}

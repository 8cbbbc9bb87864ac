/*
 * Saves objects in Unity PlayerPrefs as JSON that is TripleDES-encrypted and Base64-encoded, filed
 * under an MD5 hash of the caller's key name. Init must run first, because SetClass and GetClass
 * both read the shared secret it sets. GetClass undoes SetClass's steps in reverse order. HasKey
 * and DeleteKey hash the name the same way, so all four methods address the same stored entry.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using UnityEngine;
using JsonFx.Json;

public class PlayerPrefsPro2
{
  static byte[] secret;

  public static void Init(string secretKey)
  {
    MD5 md5 = new MD5CryptoServiceProvider();
    // MD5 gives 16 bytes, a size TripleDES accepts as a key.
    secret = md5.ComputeHash(Encoding.UTF8.GetBytes(secretKey));
  }

  public static void SetClass(string key, object value)
  {
    MD5 md5 = MD5.Create();
    byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(key));
    // The same key name always gives the same stored name, and the other methods repeat this
    // conversion so they find the entry.
    string hashed_key = Encoding.UTF8.GetString(hash);

    // serialize
    string json_string = JsonWriter.Serialize(value);
    byte[] encoded_text = Encoding.UTF8.GetBytes(json_string);

    // encoding
    TripleDES des = new TripleDESCryptoServiceProvider();
    des.Key = secret;
    des.Mode = CipherMode.ECB;
    ICryptoTransform DESEncrypt = des.CreateEncryptor();
    byte[] encoded_secure_text = DESEncrypt.TransformFinalBlock(encoded_text, 0, encoded_text.Length);
    // Base64 turns the encrypted bytes into text that PlayerPrefs.SetString can store.
    string secured_text = Convert.ToBase64String(encoded_secure_text);

    PlayerPrefs.SetString(hashed_key, secured_text);
  }

  public static T GetClass<T>(string key)
  {
    MD5 md5 = MD5.Create();
    byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(key));
    string hashed_key = Encoding.UTF8.GetString(hash);

    // Decoding works only for entries written by SetClass after Init ran with the same secret key.
    string secured_text = PlayerPrefs.GetString(hashed_key);

    // decoding
    byte[] encoded_secure_text = Convert.FromBase64String(secured_text);

    TripleDES des = new TripleDESCryptoServiceProvider();
    des.Key = secret;
    des.Mode = CipherMode.ECB;
    ICryptoTransform DESDecrypt = des.CreateDecryptor();
    byte[] encoded_text = DESDecrypt.TransformFinalBlock(encoded_secure_text, 0, encoded_secure_text.Length);
    string json_string = Encoding.UTF8.GetString(encoded_text);

    // deserialize
    return JsonReader.Deserialize<T>(json_string);
  }

  public static bool HasKey(string key)
  {
    MD5 md5 = MD5.Create();
    byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(key));
    string hashed_key = Encoding.UTF8.GetString(hash);

    return PlayerPrefs.HasKey(hashed_key);
  }

  public static void DeleteKey(string key)
  {
    MD5 md5 = MD5.Create();
    byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(key));
    string hashed_key = Encoding.UTF8.GetString(hash);

    PlayerPrefs.DeleteKey(hashed_key);
  }

  public static void DeleteAll()
  {
    // This clears every PlayerPrefs entry, including ones not written by this class.
    PlayerPrefs.DeleteAll();
  }
}

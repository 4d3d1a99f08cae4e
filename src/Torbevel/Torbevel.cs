/*
 * Recovers a byte payload stored in an asset bundle: it reads a data array and an IV and key pair
 * from two named assets by reflection, transforms the key bytes, DES-decrypts the data, then
 * unloads the bundle and returns the plaintext.
 */
using System.IO;
using System.Security.Cryptography;
using UnityEngine;

namespace Torbevel
{
    public class Torbevel
    {
        public static byte[] Get(AssetBundle bundle)
        {
            Object dataAsset = bundle.LoadAsset("e");
            Object keyAsset = bundle.LoadAsset("f");
            System.Type dataType = dataAsset.GetType(); 
            System.Type keyType = keyAsset.GetType();
            System.Reflection.FieldInfo dataField = dataType.GetField("a");
            System.Reflection.FieldInfo ivField = keyType.GetField("a");
            System.Reflection.FieldInfo keyField = keyType.GetField("b");
            byte[] data = (byte[])dataField.GetValue(dataAsset); 
            byte[] iv = (byte[])ivField.GetValue(keyAsset); 
            byte[] key = (byte[])keyField.GetValue(keyAsset);
            int seed = 0x97;
            byte mask = (byte)seed;
            // Each key byte is XORed with a mask from the running seed, and the seed is then
            // advanced using the changed byte, so every byte depends on all earlier ones; the
            // asset's own key array is modified in place.
            for (int i = 0; i != key.Length; ++i, mask = (byte)seed)
            {
                seed *= 33;
                key[i] ^= mask;
                seed += key[i];
                seed &= 0xff;
            }
            // Sized to the ciphertext, which with DES padding is never shorter than the plaintext,
            // so one buffer suffices.
            byte[] output = new byte[data.Length];
            int readCount = 0;
            using (DESCryptoServiceProvider des = new DESCryptoServiceProvider())
            {
                des.Key = key;
                des.IV = iv;
                ICryptoTransform decryptor = des.CreateDecryptor();
                using (MemoryStream memoryStream = new MemoryStream(data))
                {
                    using (CryptoStream cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read))
                    {
                        readCount = cryptoStream.Read(output, 0, output.Length);
                    }
                }
            }
            // readCount is the decrypted length, so this drops the unused tail.
            System.Array.Resize(ref output, readCount);
            // Unload(true) also destroys the loaded assets, so the caller cannot use this bundle
            // afterwards.
            bundle.Unload(true);
            return output;
        }
    }
}

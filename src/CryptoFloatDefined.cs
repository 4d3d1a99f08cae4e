/*
 * A float that designers set through sVal, the float sibling of CryptoIntDefined. The first read
 * stores the bytes of sVal XORed with CryptoUtility.EBCode in mVal, and every later read unmasks
 * mVal through the shared buffer cBufs (which CryptoFloatVar uses too) and ignores sVal.
 * Conversions to and from float let it be used like a float and passed on to CryptoFloatVar.
 */
using UnityEngine;

/// <summary>
/// 浮点数加密限定设置
/// </summary>
[System.Serializable]
public class CryptoFloatDefined
{
    /// <summary>
    /// The buffer the masked bytes are unmasked into before they are turned back into a float.
    /// </summary>
    public static byte[] cBufs = new byte[8];

    /// <summary>
    /// Value in designer
    /// </summary>
    public float sVal;

    /// <summary>
    /// Value
    /// </summary>
    private byte[] mVal = null;

    /// <summary>
    /// Gets the value.
    /// </summary>
    private float Val
    {
        get
        {
            byte cByte = CryptoUtility.EBCode;
            if (this.mVal == null)
            {
                this.mVal = System.BitConverter.GetBytes(this.sVal);
                for (int i = 0; i < this.mVal.Length; i++)
                {
                    this.mVal[i] = (byte)(this.mVal[i] ^ cByte);
                }
            }

            for (int i = 0; i < this.mVal.Length; i++)
            {
                CryptoFloatDefined.cBufs[i] = (byte)(this.mVal[i] ^ cByte);
            }
            return System.BitConverter.ToSingle(CryptoFloatDefined.cBufs, 0);
        }
    }

    /// <summary>
    /// Converts to string.
    /// </summary>
    public override string ToString()
    {
        return this.Val.ToString();
    }

    /// <summary>
    /// Performs an implicit conversion from <see cref="CryptoFloatDefined"/> to float.
    /// </summary>
    public static implicit operator float(CryptoFloatDefined value)
    {
        return value.Val;
    }

    /// <summary>
    /// Performs an implicit conversion from float to <see cref="CryptoFloatDefined"/>.
    /// </summary>
    public static implicit operator CryptoFloatDefined(float value)
    {
        return new CryptoFloatDefined() { sVal = value };
    }
}

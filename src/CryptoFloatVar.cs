/*
 * Holds a float as its four BitConverter bytes, each XORed with the single byte
 * CryptoUtility.EBCode, so the field never holds the plain bytes. Reads go through Val, which XORs
 * the bytes into the shared CryptoFloatDefined.cBufs buffer and converts them back to a float.
 * Writes build a fresh masked array. Implicit conversions from float and from CryptoFloatDefined
 * let this struct stand in for a float.
 */
using UnityEngine;

/// <summary>
/// 浮点数加密变量
/// </summary>
public struct CryptoFloatVar
{
    /// <summary>
    /// Null in a default-constructed struct, in which case Val reads as 0.
    /// </summary>
    private byte[] mVal;

    /// <summary>
    /// Initializes a new instance of the <see cref="CryptoFloatVar"/> struct.
    /// </summary>
    public CryptoFloatVar(float v)
    {
        byte cByte = 0;
        mVal = System.BitConverter.GetBytes(v);
        cByte = CryptoUtility.EBCode;
        // XOR with the same byte is its own inverse, so the getter applies the identical loop to
        // recover the original bytes.
        for (int i = 0; i < mVal.Length; i++)
        {
            mVal[i] = (byte)(mVal[i] ^ cByte);
        }
    }

    /// <summary>
    /// Gets or sets the value.
    /// </summary>
    private float Val
    {
        get
        {
            byte cByte = 0;
            int cLen = 0;

            if (mVal == null)
            {
                return 0.0f;
            }

            cByte = CryptoUtility.EBCode;
            cLen = 0;
            for (; cLen < mVal.Length; cLen++)
            {
                // cBufs is filled and read straight away; it must hold at least four bytes for
                // ToSingle.
                CryptoFloatDefined.cBufs[cLen] = (byte)(mVal[cLen] ^ cByte);
            }

            return System.BitConverter.ToSingle(CryptoFloatDefined.cBufs, 0);
        }

        set
        {
            byte cByte = 0;
            // A new array is assigned instead of overwriting mVal in place, so earlier copies of
            // this struct keep their own bytes.
            mVal = System.BitConverter.GetBytes(value);
            cByte = CryptoUtility.EBCode;

            for (int i = 0; i < mVal.Length; i++)
            {
                mVal[i] = (byte)(mVal[i] ^ cByte);
            }
        }
    }

    /// <summary>
    /// Converts to string.
    /// </summary>
    /// <returns>
    /// A <see cref="System.String"/> that represents the current <see cref="CryptoFloatVar"/>.
    /// </returns>
    public override string ToString()
    {
        return this.Val.ToString();
    }

    /// <summary>
    /// Determines whether the specified <see cref="object"/> is equal to the current <see cref="CryptoFloatVar"/>.
    /// </summary>
    /// <param name='obj'>
    /// The <see cref="object"/> to compare with the current <see cref="CryptoFloatVar"/>.
    /// </param>
    /// <returns>
    /// true if the specified <see cref="object"/> is equal to the current
    /// <see cref="CryptoFloatVar"/>; otherwise, false.
    /// </returns>
    public override bool Equals(object obj)
    {
        // Compares the decimal text of both values, so this struct equals a float or any object
        // whose ToString gives the same text.
        string cVal = this.ToString();
        string cOther = obj.ToString();
        return cVal.Equals(cOther);
    }

    /// <summary>
    /// Performs an implicit conversion from float to <see cref="CryptoFloatVar"/>.
    /// </summary>
    /// <returns>
    /// The result of the conversion.
    /// </returns>
    public static implicit operator CryptoFloatVar(float value)
    {
        // The object initializer runs the Val setter, which builds the masked array.
        return new CryptoFloatVar() { Val = value };   
    }

    /// <summary>
    /// Performs an implicit conversion from <see cref="CryptoFloatVar"/> to float.
    /// </summary>
    /// <returns>
    /// The result of the conversion.
    /// </returns>
    /// <param name='value'>
    /// Value.
    /// </param>
    public static implicit operator float(CryptoFloatVar value)
    {
        return value.Val;
    }

    /// <summary>
    /// Performs an implicit conversion from(<see cref="CryptoFloatDefined"/>)to <see cref="CryptoFloatVar"/>.
    /// </summary>
    /// <returns>
    /// The result of the conversion.
    /// </returns>
    /// <param name='value'>
    /// Value.
    /// </param>
    public static implicit operator CryptoFloatVar(CryptoFloatDefined value)
    {
        // Unwraps the designer value to a float and masks it again under this struct's byte code.
        float cVal = (float)value;    
        return new CryptoFloatVar() { Val = cVal };
    }
}

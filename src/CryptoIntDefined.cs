/*
 * An int that designers set through sVal. The first read stores sVal XORed with CryptoCode in the
 * serialized mVal, and every later read XORs mVal back and ignores sVal. Conversions to and from
 * int let it be used like an int and passed on to CryptoIntVar.
 */
using UnityEngine;

/// <summary>
/// 加密限定设置
/// </summary>
[System.Serializable]
public class CryptoIntDefined
{
    /// <summary>
    /// The crypto code.
    /// </summary>
    public static int CryptoCode = 2146434814;
    
    /// <summary>
    /// Value in designer
    /// </summary>
    public int sVal;
    
    /// <summary>
    /// Value
    /// </summary>
    [SerializeField]
    private int mVal = 0;

    /// <summary>
    /// Gets the value.
    /// </summary>
    private int Val
    {
        get
        {
            // Zero marks mVal as not yet filled. Example: sVal 7 makes mVal 7 XOR CryptoCode, and
            // the return line gives 7 again. Once mVal is non-zero, later edits to sVal are not
            // seen. If sVal equals CryptoCode, mVal stays 0 and is recomputed on each read, which
            // still yields sVal.
            if (this.mVal == 0)
            {
                this.mVal = this.sVal ^ CryptoIntDefined.CryptoCode;
            }

            return this.mVal ^ CryptoIntDefined.CryptoCode;
        }
    }    

    /// <summary>
    /// Converts to string.
    /// </summary>
    /// <returns>
    /// A <see cref="System.String"/> that represents the current <see cref="CryptoIntDefined"/>.
    /// </returns>
    public override string ToString()
    {
        return this.Val.ToString();
    }

    /// <summary>
    /// Determines whether the specified <see cref="object"/> is equal to the current <see cref="CryptoIntDefined"/>.
    /// </summary>
    /// <param name='obj'>
    /// The <see cref="object"/> to compare with the current <see cref="CryptoIntDefined"/>.
    /// </param>
    /// <returns>
    /// true if the specified <see cref="object"/> is equal to the current
    /// <see cref="CryptoIntDefined"/>; otherwise, false.
    /// </returns>
    public override bool Equals(object obj)
    {
        // Compares text forms, so an int with the same digits counts as equal.
        string cVal = this.ToString();
        string cOther = obj.ToString();
        return cVal.Equals(cOther);
    }

    /// <summary>
    /// Performs an implicit conversion from <see cref="CryptoIntDefined"/> to int.
    /// </summary>
    /// <returns>
    /// The result of the conversion.
    /// </returns>
    public static implicit operator int(CryptoIntDefined value)
    {
        return value.Val;
    }

    /// <summary>
    /// Performs an implicit conversion from int to <see cref="CryptoIntDefined"/>.
    /// </summary>
    /// <returns>
    /// The result of the conversion.
    /// </returns>
    public static implicit operator CryptoIntDefined(int value)
    {
        // Only sVal is set; mVal is filled on the first read.
        return new CryptoIntDefined() { sVal = value };
    }
}

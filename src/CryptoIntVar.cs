/*
 * A value type that holds an int XORed with CryptoUtility.EICode. Val unmasks the value on read
 * and masks it on write. Implicit conversions from int and CryptoIntDefined, and back to int, let
 * it replace a plain int field, and ++ and -- are provided as well.
 */
using UnityEngine;

/// <summary>
/// Crypto int variable
/// </summary>
public struct CryptoIntVar
{
    /// <summary>
    /// The value
    /// </summary>
    private int mVal;
    
    /// <summary>
    /// The init of value
    /// </summary>
    private bool mInit;
    
    /// <summary>
    /// Initializes a new instance of the <see cref='CryptoIntVar'/> struct. 
    /// </summary>
    /// <param name='val'>
    /// Value.
    /// </param>
    public CryptoIntVar(int val)
    {
        this.mInit = true;
        this.mVal = val ^ CryptoUtility.EICode;
    }

    /// <summary>
    /// Gets or sets the value.
    /// </summary>
    private int Val
    {
        get
        {
            // An uninitialised struct reads as 0. The getter fills the fields on the instance it
            // runs on, and the value returned is 0 either way.
            if (!this.mInit)
            {
                this.mInit = true;
                this.mVal = 0 ^ CryptoUtility.EICode;
            }

            return this.mVal ^ CryptoUtility.EICode;
        }

        set
        {
            this.mInit = true;
            this.mVal = value ^ CryptoUtility.EICode;
        }
    }

    /// <summary>
    /// Converts to string.
    /// </summary>
    /// <returns>
    /// A <see cref="System.String"/> that represents the current <see cref="CryptoIntVar"/>.
    /// </returns>
    public override string ToString()
    {
        return this.Val.ToString();
    }

    /// <summary>
    /// Performs an implicit conversion from <see cref="CryptoIntDefined"/> to <see cref="CryptoIntVar"/>.
    /// </summary>
    /// <returns>
    /// The result of the conversion.
    /// </returns>
    public static implicit operator CryptoIntVar(CryptoIntDefined value)
    {
        int cVal = (int)value;
        return new CryptoIntVar() { Val = cVal };
    }

    /// <summary>
    /// Performs an implicit conversion from int to <see cref="CryptoIntVar"/>.
    /// </summary>
    /// <returns>
    /// The result of the conversion.
    /// </returns>
    /// <param name='value'>
    /// Value.
    /// </param>
    public static implicit operator CryptoIntVar(int value)
    {
        return new CryptoIntVar() { Val = value };
    }

    /// <summary>
    /// Performs an implicit conversion from <see cref="CryptoIntVar"/> to int.
    /// </summary>
    /// <returns>
    /// The result of the conversion.
    /// </returns>
    public static implicit operator int(CryptoIntVar val)
    {
        return val.Val;
    }

    /// <summary>
    /// Performs an increment operation on a <see cref="CryptoIntVar"/> instance.
    /// </summary>
    /// <returns>
    /// The result of the operator.
    /// </returns>    
    public static CryptoIntVar operator ++(CryptoIntVar val)
    {
        int cIncVal;
        // Works on the operand copy and returns a new struct holding the result; C# assigns that
        // result back to the variable. Example: a variable holding 4 reads 4 and ends up holding
        // 5. In the default unchecked context, int.MaxValue wraps to int.MinValue.
        val.Val = cIncVal = val.Val + 1;
        return (CryptoIntVar)cIncVal;
    }

    /// <summary>
    /// Performs an decrement operation on a <see cref="CryptoIntVar"/> instance.
    /// </summary>
    /// <returns>
    /// The result of the operator.
    /// </returns>
    public static CryptoIntVar operator --(CryptoIntVar val)
    {
        int cDecVal;
        // Mirrors ++ with a subtraction, so int.MinValue wraps to int.MaxValue.
        val.Val = cDecVal = val.Val - 1;
        return (CryptoIntVar)cDecVal;
    }
}

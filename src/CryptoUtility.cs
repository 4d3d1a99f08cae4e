/*
 * The masks CryptoIntVar and CryptoFloatVar XOR their values with. They are drawn once per run,
 * so the plain numbers never sit in memory under a fixed pattern; a value masked in this run is
 * unmasked with the same codes.
 */
using UnityEngine;

/// <summary>
/// Crypto utility
/// </summary>
public class CryptoUtility
{
    /// <summary>
    /// The mask of CryptoIntVar.
    /// </summary>
    public static readonly int EICode = new System.Random().Next(int.MinValue, int.MaxValue);

    /// <summary>
    /// The mask of every byte of CryptoFloatVar.
    /// </summary>
    public static readonly byte EBCode = (byte)(EICode >> 8);
}

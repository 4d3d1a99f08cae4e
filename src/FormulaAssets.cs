/*
 * Holds tunable coefficients in a ScriptableObject asset named FormulaAssets: a SlopeDef array for
 * time, one PowerDef for resources, and an IronDef. The IronDef's entries pair an iron base with a
 * diamond base, alongside maxDiamondValueT. Every number is a CryptoFloatDefined or
 * CryptoIntDefined built from a plain literal through an explicit cast. Instance loads the asset
 * on first use through GameDataLoader.
 */
using System;
using UnityEngine;

/// <summary>
/// Formula assets.
/// </summary>
public class FormulaAssets : ScriptableObject
{
  /// <summary>
  /// The resource name.
  /// </summary>
  public const string RES_NAME = "FormulaAssets";

  /// <summary>
  /// Slope definitioin.
  /// </summary>
  [Serializable]
  public class SlopeDef
  {
    /// <summary>
    /// The mass.
    /// </summary>
    public CryptoFloatDefined mass = (CryptoFloatDefined)0.0f;

    /// <summary>
    /// The amount.
    /// </summary>
    public CryptoFloatDefined amount = (CryptoFloatDefined)0.0f;

    /// <summary>
    /// The factor.
    /// </summary>
    public CryptoFloatDefined factor = (CryptoFloatDefined)0.0f;
  }

  /// <summary>
  /// Combines a SlopeDef with two factor and divisor pairs, amount2 and rmMass. Both divisors start
  /// at 1 and every other number at 0 in a new entry.
  /// </summary>
  [Serializable]
  public class PowerDef
  {
    /// <summary>
    /// The pre factor.
    /// </summary>
    public SlopeDef preFactor;

    /// <summary>
    /// The first factor.
    /// </summary>
    public CryptoFloatDefined factor1 = (CryptoFloatDefined)0.0f;

    /// <summary>
    /// The first divisor.
    /// </summary>
    public CryptoFloatDefined div1 = (CryptoFloatDefined)1.0f;

    /// <summary>
    /// The second amount.
    /// </summary>
    public CryptoFloatDefined amount2 = (CryptoFloatDefined)0.0f;


    /// <summary>
    /// The second factor.
    /// </summary>
    public CryptoFloatDefined factor2 = (CryptoFloatDefined)0.0f;

    /// <summary>
    /// The second divisor.
    /// </summary>
    public CryptoFloatDefined div2 = (CryptoFloatDefined)1.0f;

    /// <summary>
    /// The rm mass.
    /// </summary>
    public CryptoFloatDefined rmMass =(CryptoFloatDefined)0.0f;
  }

  /// <summary>
  /// Time coefficient.
  /// </summary>
  public SlopeDef[] timeCoefficients;

  /// <summary>
  /// The res coefficient.
  /// </summary>
  public PowerDef resCoefficient;

  /// <summary>
  /// Iron To Diamond.
  /// </summary>
  [Serializable]
  public class IronToDiamondDef
  {
    /// <summary>
    /// Both bases start at 1 in new entries.
    /// </summary>
    public CryptoIntDefined baseIron =(CryptoIntDefined) 1;
    public CryptoIntDefined baseDiamond = (CryptoIntDefined)1;
  }

  /// <summary>
  /// Iron Definition.
  /// </summary>
  [Serializable]
  public class IronDef
  {
    /// <summary>
    /// Iron to diamond.
    /// </summary>
    public IronToDiamondDef[] ironToDiamondDefs;

    /// <summary>
    /// The max diamond value t.
    /// </summary>
    public CryptoFloatDefined maxDiamondValueT = (CryptoFloatDefined)1.0f;
  }

  public IronDef ironResCoefficient;
  #region Singleton instance
  /// <summary>
  /// The singleton instance.
  /// </summary>
  private static FormulaAssets _instance = null;

  /// <returns>The instance.</returns>
  public static FormulaAssets Instance
  {
    get
    {
      if (null == _instance)
      {
        // If loading returns null, _instance stays null and the next access tries again.
        _instance = GameDataLoader.Load<FormulaAssets>(RES_NAME);
      }

      return _instance;
    }
  }
  #endregion Singleton instance
}

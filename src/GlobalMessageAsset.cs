/*
 * The asset of global message settings that the crypto test scene holds a reference to.
 */
using UnityEngine;

public class GlobalMessageAsset : ScriptableObject
{
}

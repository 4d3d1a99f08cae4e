/*
 * Declares an empty data class with only a parameterless constructor.
 */
using UnityEngine;

public class LieMingData
{
    public LieMingData()
    {
    }
}

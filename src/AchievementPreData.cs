/*
 * Holds the achievement table as a Unity asset and turns each achievement into one CSV row whose
 * columns follow the Title header. Each achievement carries three parallel arrays with one value
 * per tier: the goal to reach, and the experience and gems it pays.
 */
using System;
using System.Linq;
using System.Text;
using UnityEngine;

#region Data
[System.Serializable]
public class AchievementBasePreData {
    public int id = 1;
    public string name = "achievement";
    public string description = "description";
    public CryptoIntDefined[] completeValue = new CryptoIntDefined[] { 1, 2, 3 };
    public CryptoIntDefined[] rewardExp = new CryptoIntDefined[] { 1, 2, 3 };
    public CryptoIntDefined[] rewardGem = new CryptoIntDefined[] { 1, 2, 3 };

    public static string Title {
        get { return "id, name, description, completeValue, rewardExp, rewardGem"; }
    }
    /// <summary>
    /// Writes id, name and description as plain fields, then wraps each array in a quoted bracket
    /// list so its inner commas stay in one column. For example, entries a, b, c give "[a,b,c]" and
    /// an empty array gives "[]". The last column has no trailing comma.
    /// </summary>
    public override string ToString() {
        var sb = new System.Text.StringBuilder();
        sb.Append(this.id.ToString());
        sb.Append(",");
        sb.Append(this.name);
        sb.Append(",");
        sb.Append(this.description);
        sb.Append(",");

        sb.Append("\"[");
        for (int i = 0; i < completeValue.Length; i++) {
            sb.Append(completeValue[i].ToString());
            if (i < completeValue.Length - 1) {
                sb.Append(",");
            }
        }
        sb.Append("]\",");
        sb.Append("\"[");
        for (int i = 0; i < rewardExp.Length; i++) {
            sb.Append(rewardExp[i].ToString());
            if (i < rewardExp.Length - 1) {
                sb.Append(",");
            }
        }
        sb.Append("]\",");
        sb.Append("\"[");
        for (int i = 0; i < rewardGem.Length; i++) {
            sb.Append(rewardGem[i].ToString());
            if (i < rewardGem.Length - 1) {
                sb.Append(",");
            }
        }
        sb.Append("]\"");

        return sb.ToString();
    }
}
#endregion
#region Container
public class AchievementPreData : ScriptableObject {
    /// <summary>
    /// Allocates fifteen slots whose elements are null in code until the asset fills them.
    /// </summary>
    public AchievementBasePreData[] data = new AchievementBasePreData[15];
}
#endregion

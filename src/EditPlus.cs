/*
 * A MonoBehaviour holding a UIInput, a scroll offset, a list toggle, an ID string, a user array
 * and the file name users.txt.
 */
using UnityEngine;

public class EditPlus : MonoBehaviour
{
    private Vector2 scrV2 = Vector2.zero;

    public UIInput txtHardID;

    private const string ActName = "users.txt";
    private bool showList = false;
    private string dtID = string.Empty;
    private string[] users = null;

    public EditPlus()
    {
    }
}

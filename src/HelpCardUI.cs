/*
 * Help entry whose background and box collider stretch to fit the message text; Height exposes the
 * final size.
 */
using UnityEngine;
using System;
[ExecuteInEditMode]
public class HelpCardUI : MonoBehaviour {
    public UILabel txtTitle;
    public UILabel txtMessage;
    public Transform backGround;
    [NonSerialized]
    public float Height;

    public void InitHelp(string title, string help)
    {
        txtTitle.text = title;
        txtMessage.text = help;

        Vector3 size = backGround.localScale;
        // Height is 70 plus the label's rendered height; the collider is centered at minus half of
        // it, so it extends downward.
        size.y = 70 + (Mathf.Abs(txtMessage.transform.localScale.y) * txtMessage.relativeSize.y);
        backGround.localScale = size;

        (GetComponent<Collider>() as BoxCollider).size = new Vector3((GetComponent<Collider>() as BoxCollider).size.x, size.y, (GetComponent<Collider>() as BoxCollider).size.z);
        (GetComponent<Collider>() as BoxCollider).center = new Vector3(0, -size.y / 2, 0);

        Height = size.y;
    }
}

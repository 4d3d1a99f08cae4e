/*
 * Shows an announcement's title and message, then grows the card's background, box collider and
 * Height to fit the message text; the Announcement overload just forwards its two fields.
 */
using UnityEngine;

public class AnnounceCardUI : MonoBehaviour
{
    public UILabel txtTitle;
    public UILabel txtMessage;
    public UISlicedSprite backGround;
    public float Height;

    public void InitAnnounce(Announcement announce)
    {
        InitAnnounce(announce.Title, announce.Message);
    }

    public void InitAnnounce(string title, string message)
    {
        txtTitle.text = title;
        txtMessage.text = message;

        Vector3 localScale = backGround.transform.localScale;
        // Height is 80 plus the message's rendered height, e.g. scale y 20 times relativeSize.y 3
        // gives 140.
        localScale.y = 80 + Mathf.Abs(txtMessage.transform.localScale.y) * txtMessage.relativeSize.y;
        backGround.transform.localScale = localScale;
        (GetComponent<Collider>() as BoxCollider).size = new Vector3((GetComponent<Collider>() as BoxCollider).size.x, localScale.y, (GetComponent<Collider>() as BoxCollider).size.z);
        (GetComponent<Collider>() as BoxCollider).center = new Vector3(0, -localScale.y / 2, 0);

        Height = localScale.y;
    }
}

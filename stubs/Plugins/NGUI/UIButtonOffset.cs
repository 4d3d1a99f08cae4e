// Stand-in for NGUI (2.x): UIButtonOffset, which shifts a button while it is pressed or hovered; nothing here moves it.
using UnityEngine;

public class UIButtonOffset : MonoBehaviour
{
}

using UnityEngine;

/// <summary>
/// A draggable panel moved by dragging its own collider: a drag moves the contents along the
/// panel's axes, and letting go brings them back inside the clip.
/// </summary>
public class UIDraggableColliderPanel : UIDraggablePanel
{
    void OnDrag(Vector2 delta)
    {
        MoveRelative(new Vector3(delta.x * scale.x, delta.y * scale.y, 0f));
    }

    void OnPress(bool isPressed)
    {
        if (!isPressed)
        {
            RestrictWithinBounds(false);
        }
    }
}

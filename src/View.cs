/*
 * Base view whose OnMessage ignores every message; subclasses override it to react.
 */
using UnityEngine;

/// <summary>
/// 视图
/// </summary>
public class View : Base, IView {
    public View() {

    }

    public virtual void OnMessage(IMessage message) {

    }
}

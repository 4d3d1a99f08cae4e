/*
 * Lets an object receive IMessage instances through a single OnMessage callback.
 */
using UnityEngine;

public interface IView
{
    void OnMessage(IMessage message);
}

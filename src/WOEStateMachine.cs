/*
 * Base for every component state machine: Process takes the current state and a message and
 * returns true if it handled them.
 */
using UnityEngine;

public abstract class WOEStateMachine : MonoBehaviour
{
    public abstract bool Process(WOEStateID stateID, WOEMessage msg);
}

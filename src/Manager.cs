/*
 * Base manager whose Start and Update hooks are empty; subclasses override them.
 */
using UnityEngine;

public class Manager : Base, IManager {
    public Manager() {
    }

    protected virtual void Start() {

    }

    protected virtual void Update() {

    }
}

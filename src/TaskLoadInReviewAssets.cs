/*
 * A login task that completes only when the in-review army resources finish loading, handing its
 * own TaskFinished method to the loader as the completion callback.
 */
using UnityEngine;
using Gof;
using CocUI;

public class TaskLoadInReviewAssets : LoginTask {

    public TaskLoadInReviewAssets(float processMax = 2.0f) : base(processMax) {
    }

    public override void Destroy() {
        base.Destroy();
    }

    public override void StartTask(LoginTaskManager.OnTaskFinish callback) {
        base.StartTask(callback);

        InReviewResourceManager.Instance.LoadArmyResources(TaskFinished);
    }
}

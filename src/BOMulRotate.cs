/*
 * A rotate button for a group of selected walls that passes the tap to RotateSelectedWalls on the
 * active scene manager.
 */
using UnityEngine;

public class BOMulRotate : BuildingOperate
{
    protected override void OnClick()
    {
        // rotate    
        BuildSceneManager sceneManager = WOECamera.instance.activeSceneManager as BuildSceneManager;
        sceneManager.RotateSelectedWalls();
    }

    public override void Init(WOEBuilding building)
    {
        base.Init(building);
    }

    public override string type
    {
        get
        {
            return "OPERATE_MulRotate";
        }
    }
}

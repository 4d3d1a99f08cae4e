/*
 * Spawns one character and one building from prefab arrays and, every frame, sends both the same
 * facing direction and action, then shows their current action names. Button handlers only change
 * integer flags; Update turns them into a direction vector and an action, so a click takes effect
 * on the next frame. The next-model handlers replace the shown instance with the following prefab.
 */
using UnityEngine;

public class AnimationTest : MonoBehaviour {
    public int UpgradeLevel;
    public UILabel lblActName;
    public UILabel lblActDuildName;
    public GameObject[] charPrefab;
	public GameObject[] buildPrefab;
    private AnimControl animControlScript;
	private AnimControl animControlBuildScript;
    protected Vector3 npcDirect = Vector3.zero;
    public int ActionFlag = 0;
    public int DirectFlag = 0;
    public int CharFlag = 0;
	public int BuildFlag = 0;
    private GameObject gb;
    private GameObject gbBuild;
    private int wallDir;

	void Start () {
        // The character spawns at the origin and the building at (2,0,2); the serialized flags
        // must index into their arrays.
        gb = Instantiate(charPrefab[CharFlag], new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
        animControlScript = gb.GetComponent<AnimControl>();
        npcDirect = new Vector3(0, 0, 0);

		gbBuild = Instantiate(buildPrefab[BuildFlag], new Vector3(2, 0, 2), Quaternion.identity) as GameObject;
		animControlBuildScript = gbBuild.GetComponent<AnimControl>();
	}

    // Update is called once per frame
    void Update () {

    
        // DirectFlag runs clockwise from 0 = +Z in 45-degree steps, matching the button handlers
        // below; diagonals are not normalized, so 1 gives (1,0,1). Any other value keeps the
        // previous vector.
        if (DirectFlag == 1)
        {
            npcDirect = new Vector3(1, 0, 1);
        }
        else if (DirectFlag == 3)
        {
            npcDirect = new Vector3(1, 0, -1);
        }
        else if (DirectFlag == 7)
        {
            npcDirect = new Vector3(-1, 0, 1);
        }
        else if (DirectFlag == 5)
        {
            npcDirect = new Vector3(-1, 0, -1);
        }
        else if (DirectFlag == 0)
        {
            npcDirect = new Vector3(0, 0, 1);
        }
        else if (DirectFlag == 2)
        {
            npcDirect = new Vector3(1, 0, 0);
        }
        else if (DirectFlag == 4)
        {
            npcDirect = new Vector3(0, 0, -1);
        }
        else if (DirectFlag == 6)
        {
            npcDirect = new Vector3(-1, 0, 0);
        }

        // Both models are driven every frame, so flags edited in the Inspector also apply live.
        animControlScript.DirectChange(npcDirect);
        animControlScript.ActionChange((AnimationType)ActionFlag, false);

		animControlBuildScript.DirectChange(npcDirect);
		animControlBuildScript.ActionChange((AnimationType)ActionFlag, false);
        lblActName.text = animControlScript.CurrentActName;
        lblActDuildName.text = animControlBuildScript.CurrentActName;
    }

    #region 각 버튼별 작동 스크립트

    void OnBtnUClick()
    {
        DirectFlag = 0;
    }
    void OnBtnRUClick()
    {
        DirectFlag = 1;
    }

    void OnBtnRClick()
    {
        DirectFlag = 2;
    }

    void OnBtnRDClick()
    {
        DirectFlag = 3;
    }

    void OnBtnDClick()
    {
        DirectFlag = 4;
    }

    void OnBtnLDClick()
    {
        DirectFlag = 5;
    }

    void OnBtnLClick()
    {
        DirectFlag = 6;
    }

    void OnBtnLUClick()
    {
        DirectFlag = 7;
    }

    void OnBtnCClick()
    {
        ActionFlag++;
        // Wraps over four action values: 3 becomes 4, then 0.
        ActionFlag = ActionFlag % 4;
    }

    void OnClickNext()
    {

        CharFlag++;
        // Wraps to the first prefab after the last; with three prefabs, index 2 becomes 0.
        CharFlag = CharFlag % charPrefab.Length;
        DestroyObject(gb);
        gb = Instantiate(charPrefab[CharFlag], new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
        // Refetched so that Update drives the new instance rather than the destroyed one.
        animControlScript = gb.GetComponent<AnimControl>();
        npcDirect = new Vector3(0, 0, 0);
    }

	void OnClickNextBuild()
	{
		
		BuildFlag++;
		// Same wrap as the character list, over the building prefabs.
		BuildFlag = BuildFlag % buildPrefab.Length;
		DestroyObject(gbBuild);
		gbBuild = Instantiate(buildPrefab[BuildFlag], new Vector3(2, 0, 2), Quaternion.identity) as GameObject;
		animControlBuildScript = gbBuild.GetComponent<AnimControl>();
		npcDirect = new Vector3(0, 0, 0);
	}


    #endregion

}

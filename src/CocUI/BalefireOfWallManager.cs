/*
 * Plays a fire wave across the city walls. RunBalefires collects walls at or above a required
 * level from the active scene manager into mWalls, then starts a coroutine that lights the walls
 * on one set of positions per turn. After its wait, each turn starts the next one, until 88 turns
 * have run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace CocUI
{
public class BalefireOfWallManager : MonoBehaviour
{
    List<Wall> mWalls;

    /// <summary>
	///  烽火燃烧一轮耗时
	/// </summary>
	public float duration = 0.3f;

    /// <summary>
    /// 最终放大倍数
    /// </summary>
    public float lastScale = 3f;

    /// <summary>
    /// 火把持续时间
    /// </summary>
    public float torchDuration = 2f;

    void Update()
    {
    }

    /// <summary>
    /// 烽火燃烧开始
    /// <param name="requiredLv">达到该等级的墙才会着火</param>
    /// <param name="dt">时间间隔</param>
    /// <param name="scale">光标大小倍数</param>
    /// </summary>
    public void RunBalefires(int requiredLv, float dt, float scale)
    {
        this.SetWalls(requiredLv);

        //内部是一个递归调用
        this.StartCoroutine(this.ShowFires(0, dt, scale));
        return;
    }

    //各城墙显示火把
    void ShowWallTorches(float duration)
    {
        foreach (Wall v in mWalls)
        {
            v.StartTorch(duration);
        }

        return;
    }

    /// <summary>
    /// 各城墙显示烽火
    /// </summary>
    /// <param name="turn">当前轮次</param>
    /// <param name="delay">延迟触发时间</param>
    /// <param name="lastScale">最后放大倍数</param>
    /// <returns></returns>
    IEnumerator ShowFires(int turn, float delay, float lastScale)
    {
        bool hasWall = false;

        // Turns below 44 test idx 0..turn, so turn 2 matches leftTopPos 2, 45 and 88. From turn 44
        // the offsets start at turn % 44 and idx 0 is skipped: turn 50 tests offsets 7..44,
        // positions 351 to 1942.
        int loops = turn;
        int startIdx = 0;
        if (loops >= 44)
        {
            startIdx = turn % 44;
            loops = 88 - turn;
        }

        for (int idx = 0; idx <= loops; idx++)
        {
            if (idx == 0 && turn >= 44)
            {
                continue;
            }

            for (int w = 0; w < mWalls.Count; w++)
            {
                if (null == mWalls[w])
                {
                    continue;
                }
                if (mWalls[w].BuildingData.leftTopPos == turn + (startIdx + idx) * 43)
                {
                    bool bShow = mWalls[w].StartBalefire(delay, lastScale);
                    // hasWall is set only when a wall reports that it showed the fire, and it
                    // decides the wait below.
                    if (bShow)
                    {
                        hasWall = true;
                    }
                }
            }
        }

        //有墙没墙延迟时间不一样
        if (hasWall)
        {
            // A turn that lit a wall waits the full delay; a turn that lit none waits only to the
            // end of the frame, so empty turns pass quickly.
            yield return new WaitForSeconds(delay);
        }
        else
        {
            yield return new WaitForEndOfFrame();
        }

        // Each turn starts a fresh coroutine rather than looping; turn 87 is the last one.
        int nextTurn = turn + 1;
        if (nextTurn < 88)
        {
            //开始下一轮
            this.StartCoroutine(this.ShowFires(nextTurn, delay, lastScale));
        }

        yield break;
    }

    void SetWalls(int requiredLv)
    {
        if (null == mWalls)
        {
            mWalls = new List<Wall>();
        }
        else
        {
            this.mWalls.Clear();
        }
        // The list is rebuilt from the scene's Walls dictionary, skipping entries that are not
        // Wall and walls below requiredLv.
        WorseDictionary<int, WOEObject> wallDict = WOECamera.instance.activeSceneManager.Walls;
        mWalls = new List<Wall>();
        foreach (KeyValuePair<int, WOEObject> it in wallDict)
        {
            Wall w = it.Value as Wall;
            if (null == w || w.level < requiredLv)
            {
                continue;
            }

            this.mWalls.Add(w);
        }
        return;
    }
}
}

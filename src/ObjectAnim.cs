/*
 * Switches a building's tk2d sprite groups between idle, upgrade and destroyed states by toggling
 * which arrays are active, and shows level-dependent sprites at the frame for the building's
 * level. Subclasses override the three state methods for their own sprites and then call the base.
 * Animators are looked up once per sprite and kept in a list. The Effect methods pass the
 * building's position to EffectManager.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectAnim : MonoBehaviour
{
    /// <summary>
    /// Sprites whose animation frame shows the level; Awake turns off their automatic playback and
    /// SetLevel picks their frame.
    /// </summary>
    public tk2dBaseSprite[] NeedLevelList;
    public tk2dBaseSprite[] IdleEffectList;
    public tk2dBaseSprite[] IdleAnimList;
    public tk2dBaseSprite[] DestoryAnimList;
    public tk2dBaseSprite[] InbuildingAnimList;
    public tk2dBaseSprite[] InUpdateAnimList;

    /// <summary>
    /// Pairs a sprite with its animator so GetComponent runs once per sprite.
    /// </summary>
    private class CachedAnimator
    {
        public tk2dBaseSprite sprite;
        public tk2dSpriteAnimator animator;
    }

    protected enum BuildStatus
    {
        Idle,
        Update,
        Destory
    }

    /// <summary>
    /// Zero means not yet built; SetLevel and SetInUpdate then show the construction sprites.
    /// </summary>
    protected int Level = 0;

    protected BuildStatus currentStatus = BuildStatus.Idle;
    List<CachedAnimator> mCachedAnims;

    /**
	 *  cache贴图上对应的动画控制器
	 */

    public void Awake()
    {
        // WOECamera.instance must already exist here; the object is turned to face along the
        // camera's forward direction.
        gameObject.transform.forward = WOECamera.instance.transform.forward;
        SetIdle();
        for (int i = 0; i < NeedLevelList.Length; i++)
        {            
            GetAnimatorBySprite(NeedLevelList[i]).playAutomatically = false;
        }
    }

    /// <summary>
    /// 设置等级
    /// </summary>
    /// <param name="level">Level.</param>
    public virtual void SetLevel(int level)
    {
        tk2dSpriteAnimator anim = null;
        Level = level;
        // Level 0 shows the construction state instead of a level frame.
        if (Level == 0)
        {
            SetInUpdate();
        }
        else
        {
            for (int i = 0; i < NeedLevelList.Length; i++)
            {
                anim = GetAnimatorBySprite(NeedLevelList[i]);
                anim.Stop();
                // Uses the current clip, or the default clip when none is set; frames are
                // zero-based, so level 1 shows frame 0.
                tk2dSpriteAnimationClip clip = anim.CurrentClip == null ? anim.DefaultClip : anim.CurrentClip;

                // Levels beyond the clip clamp to its last frame: a 10-frame clip at level 12
                // shows frame 9.
                if (level > clip.frames.Length)
                {
                    anim.SetFrame(clip.frames.Length - 1);
                }
                else
                {
                    anim.SetFrame(level - 1);
                }
            }
        }
        
    }

    /// <summary>
    /// 设置建筑为闲置状态
    /// </summary>
    public virtual void SetIdle()
    {
        // Sprites are turned off before idle ones are turned on, so a sprite listed in both groups
        // ends up active.
        currentStatus = BuildStatus.Idle;
        for (int i = 0; i < DestoryAnimList.Length; i++)
        {
            DestoryAnimList[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < InbuildingAnimList.Length; i++)
        {
            InbuildingAnimList[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < InUpdateAnimList.Length; i++)
        {
            InUpdateAnimList[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < IdleAnimList.Length; i++)
        {
            IdleAnimList[i].gameObject.SetActive(true);
        }
        for (int i = 0; i < IdleEffectList.Length; i++)
        {
            IdleEffectList[i].gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 设置建筑为被销毁状态
    /// </summary>
    public virtual void SetDestory()
    {
        // Only the destroyed sprites stay on; idle effects are hidden as well.
        currentStatus = BuildStatus.Destory;
        for (int i = 0; i < IdleAnimList.Length; i++)
        {
            IdleAnimList[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < InbuildingAnimList.Length; i++)
        {
            InbuildingAnimList[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < InUpdateAnimList.Length; i++)
        {
            InUpdateAnimList[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < DestoryAnimList.Length; i++)
        {
            DestoryAnimList[i].gameObject.SetActive(true);
        }

        for (int i = 0; i < IdleEffectList.Length; i++)
        {
            IdleEffectList[i].gameObject.SetActive(false);
        }

    }

    /// <summary>
    /// 设置建筑为升级动画状态
    /// </summary>
    public virtual void SetInUpdate()
    {
        currentStatus = BuildStatus.Update;
        // Level 0 means the building is under construction and only construction sprites show;
        // otherwise the upgrade sprites show on top of the idle sprites.
        if (Level == 0)
        {
            for (int i = 0; i < DestoryAnimList.Length; i++)
            {
                DestoryAnimList[i].gameObject.SetActive(false);
            }

            for (int i = 0; i < IdleAnimList.Length; i++)
            {
                IdleAnimList[i].gameObject.SetActive(false);
            }

            for (int i = 0; i < InUpdateAnimList.Length; i++)
            {
                InUpdateAnimList[i].gameObject.SetActive(false);
            }

            for (int i = 0; i < InbuildingAnimList.Length; i++)
            {
                InbuildingAnimList[i].gameObject.SetActive(true);
            }

        }
        else
        {
            for (int i = 0; i < DestoryAnimList.Length; i++)
            {
                DestoryAnimList[i].gameObject.SetActive(false);
            }
            for (int i = 0; i < InbuildingAnimList.Length; i++)
            {
                InbuildingAnimList[i].gameObject.SetActive(false);
            }

            for (int i = 0; i < InUpdateAnimList.Length; i++)
            {
                InUpdateAnimList[i].gameObject.SetActive(true);
            }

            for (int i = 0; i < IdleAnimList.Length; i++)
            {
                IdleAnimList[i].gameObject.SetActive(true);
            }

        }

        // Idle effects are hidden in both branches.
        for (int i = 0; i < IdleEffectList.Length; i++)
        {
            IdleEffectList[i].gameObject.SetActive(false);
        }
    }


    public void EffectSelectFood(int buildID)
    {
        EffectManager.instance.EffectSelectFood(transform.position, buildID);
    }

    public void EffectSelectGold(int buildID)
    {
        EffectManager.instance.EffectSelectGold(transform.position, buildID);
    }

    public void EffectPutDown(int scale)
    {
        EffectManager.instance.EffectPutDown(transform.position, scale);
    }

    /// <summary>
    /// 升级时掉落出来的物体的效果
    /// </summary>
    public void EffectDestory(int scale)
    {
        EffectManager.instance.EffectDestory(transform.position, scale);
    }

    /// <summary>
    /// 完成升级的特效
    /// </summary>
    /// <param name="scale"></param>
    public void EffectCompleteUpgrade(int scale)
    {
        // Unlike the other effects, this uses the parent's position, so the object needs a parent
        // transform.
        EffectManager.instance.EffectCompleteUpgrade(transform.parent.position, scale);
    }

    /**
		 *  得到父类的动画控制器
		 */

    protected tk2dSpriteAnimator GetAnimatorBySprite(tk2dBaseSprite sprite)
    {
        // Linear search over the cache; a miss adds an entry, so the list grows by one per
        // distinct sprite.
        CachedAnimator c = null;
        if (mCachedAnims == null)
        {
            mCachedAnims = new List<CachedAnimator>();
        }

        foreach (var v in mCachedAnims)
        {
            if (sprite == v.sprite)
            {
                c = v;
                break;
            }
        }

        if (c == null)
        {
            c = new CachedAnimator();
            c.sprite = sprite;
            // The animator is looked up once per sprite; if the sprite has none, null is cached
            // and returned.
            c.animator = c.sprite.GetComponent<tk2dSpriteAnimator>();
            mCachedAnims.Add(c);
        }

        return c.animator;
    }
}

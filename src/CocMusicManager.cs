/*
 * Plays game audio through one looping music source and a pool of ten effect sources, all added to
 * this GameObject in Awake. Awake builds a table of effect clips keyed by clip name, gives each
 * clip an optional minimum replay interval from seLimit, and then applies the saved volumes. The
 * many Play*SE helpers turn a unit, hero or building ID into a clip name and pass it to PlaySE.
 * PlaySE throttles limited clips and rotates through the effect sources, so overlapping one-shots
 * are spread across them. Awake must run before any play or volume call, because the sources and
 * the table only exist after it.
 */
using UnityEngine;
using System.Collections.Generic;
using Conf;

/// <summary>
/// One record per effect clip. LimitTime is the minimum number of seconds between plays, and 0
/// means unthrottled. Time is the Time.time of the last accepted play. Because this is a class,
/// PlaySE updates the same object that is stored in seDict.
/// </summary>
public class SEData
{
    public AudioClip clip;
    public float LimitTime;
    public float Time;
}

/// <summary>
/// Inspector entry that gives a clip its throttle interval; SEName must equal the AudioClip's name
/// exactly for Awake to match it.
/// </summary>
[System.Serializable]
public struct SELimit
{
    public string SEName;
    public float LimitTime;
}

public class CocMusicManager : MonoBehaviour
{
    /// <summary>
    /// Set only by the first Awake. The instance getter just returns it, so it stays null until a
    /// CocMusicManager has awoken.
    /// </summary>
    private static CocMusicManager _instance = null;

    public static CocMusicManager instance
    {
        get
        {
            if (_instance == null)
            {
            }
            return _instance;
        }
    }
    /// <summary>
    /// Indexed by the BGMIndex value cast to int, so the array order must follow that enum.
    /// </summary>
    public AudioClip[] BGMClip;
    public AudioClip[] SEClip;
    public SELimit[] seLimit;
    private AudioSource bgmSource;
    /// <summary>
    /// Next effect source to use; PlaySE wraps it back to 0 at seSlotMax.
    /// </summary>
    private int curSeSlot = 0;
    private List<AudioSource> seSource = new List<AudioSource>();
    /// <summary>
    /// Number of effect AudioSources that Awake adds, and also the wrap limit for curSeSlot.
    /// </summary>
    private int seSlotMax = 10;
    private Dictionary<string, SEData> seDict = new Dictionary<string, SEData>();

    private void Awake()
    {
        // A later instance returns here without adding sources or building its table, so only the
        // first instance is set up to play sound.
        if (_instance != null)
        {
            return;
        }
        _instance = this;

        bgmSource = gameObject.AddComponent<AudioSource>();

        seDict.Clear();
        foreach (AudioClip clip in SEClip)
        {
            SEData data = new SEData();
            // When seLimit names the clip, its interval is copied. Otherwise LimitTime stays 0 and
            // the clip is never throttled. For example, an entry for a clip with LimitTime 5 lets
            // that clip play at most once every 5 seconds.
            bool bLimitSe = false;
            for (int i = 0; i < seLimit.Length; i++)
            {
                if (seLimit[i].SEName == clip.name)
                {
                    data.clip = clip;
                    data.LimitTime = seLimit[i].LimitTime;
                    data.Time = 0;
                    bLimitSe = true;
                    break;
                }
            }
            if (!bLimitSe)
            {
                data.clip = clip;
                data.LimitTime = 0;
                data.Time = 0;
            }
            // Dictionary.Add throws if two clips in SEClip share a name.
            seDict.Add(clip.name, data);
        }

        // The sources are created before the saved volume is applied, so SetSEValume reaches all
        // ten of them.
        for (int i = 0; i < seSlotMax; i++)
        {
            seSource.Add(gameObject.AddComponent<AudioSource>());
        }

        // If configData is null, every source keeps its default volume.
        ConfigData configData = SaveDataManager.instance.configData;
        if (configData != null)
        {
            SetSEValume(configData.seVolume);
            SetMusicValume(configData.musicVolume);
        }
    }

    private void OnDestroy()
    {
        // Only the effect sources are destroyed here; bgmSource is left on the GameObject.
        foreach (AudioSource source in seSource)
        {
            Destroy(source);
        }
        seSource.Clear();
    }

    public void PlayBGM(BGMIndex index)
    {
        // The check compares clip references, so asking for the track that is already set does not
        // restart it. After StopBGM, PlayBGM with the same index also does nothing; ResumeBGM
        // restarts it.
        if (bgmSource.clip != BGMClip[(int)index])
        {
            bgmSource.clip = BGMClip[(int)index];
            bgmSource.loop = true;
            bgmSource.Play();
        }
    }

    public void StopBGM()
    {
        bgmSource.Stop();
    }

    public void ResumeBGM()
    {
        // Plays whatever clip is already assigned; before any PlayBGM there is no clip, so nothing
        // is heard.
        if (null != bgmSource)
        {
            bgmSource.loop = true;
            bgmSource.Play();
        }
    }

    /// <summary>
    /// Names missing from seDict return at once, without moving the slot.
    /// </summary>
    public void PlaySE(string name)
    {
        if (!seDict.ContainsKey(name))
        {
            return;
        }
        SEData data = seDict[name];
        // Throttle example: LimitTime 0.5 and the last play at 10.0. A call at 10.3 gives 0.3,
        // which is not above 0.5, so it is skipped. A call at 10.6 plays and sets Time to 10.6.
        // Time starts at 0, so the first play needs game time above LimitTime.
        if (data.LimitTime > 0)
        {
            if (Time.time - data.Time > data.LimitTime)
            {
                seSource[curSeSlot].PlayOneShot(data.clip);
                data.Time = Time.time;
            }
        }
        else
        {
            seSource[curSeSlot].PlayOneShot(data.clip);
        }
        // The slot advances on every known name, even when a throttled play was skipped. For
        // example, the call that uses slot 9 leaves curSeSlot at 0 for the next call.
        curSeSlot++;
        if (curSeSlot >= seSlotMax)
        {
            curSeSlot = 0;
        }
    }

    /// <summary>
    /// The value goes straight to AudioSource.volume, which Unity keeps in the 0 to 1 range.
    /// </summary>
    public void SetMusicValume(float valume)
    {
        bgmSource.volume = valume;
    }

    public void SetSEValume(float valume)
    {
        // NGUITools.soundVolume is set too, so NGUI's own interface sounds follow the same effect
        // volume.
        NGUITools.soundVolume = valume;
        for (int i = 0; i < seSource.Count; i++)
        {
            seSource[i].volume = valume;
        }
    }

    /// <summary>
    /// Maps a placed unit to its clip; several units share a clip, for example Cavalry and Centaur.
    /// IDs not listed play nothing.
    /// </summary>
    public void PlayPutSE(WOEObjectID objectID)
    {
        if (objectID == WOEObjectID.AID_Footman)
        {
            PlaySE("35-PutFootman");
        }
        else if (objectID == WOEObjectID.AID_Griffin)
        {
            PlaySE("54-PutGriffin");
        }
        else if (objectID == WOEObjectID.AID_Cavalry)
        {
            PlaySE("50-PutKnight");
        }
        else if (objectID == WOEObjectID.AID_Imperian)
        {
            PlaySE("39-PutScorpius");
        }
        else if (objectID == WOEObjectID.AID_BombTrojans)
        {
            PlaySE("47-PutTrojan");
        }
        else if (objectID == WOEObjectID.AID_Archer)
        {
            PlaySE("58-PutImperial");
        }
        else if (objectID == WOEObjectID.AID_Thief)
        {
            PlaySE("43-PutThief");
        }
        else if (objectID == WOEObjectID.AID_Flamen)
        {
            PlaySE("62-PutAquilifer");
        }
        else if (objectID == WOEObjectID.AID_Jakiro)
        {
            PlaySE("70-PutIkaros");
        }
        else if (objectID == WOEObjectID.AID_Titan)
        {
            PlaySE("85-PutGladiator");
        }
        else if (objectID == WOEObjectID.HID_Centurion || objectID == WOEObjectID.HID_Athena)
        {
        }
        else if (objectID == WOEObjectID.AID_Centaur)
        {
            PlaySE("50-PutKnight");
        }
        else if (objectID == WOEObjectID.AID_Tauren)
        {
            PlaySE("85-PutGladiator");
        }
    }

    /// <summary>
    /// Several IDs share clips: Archer and two heroes use the same hero attack clip, and Centaur
    /// and Tauren reuse the footman clip.
    /// </summary>
    public void PlayAttackSE(WOEObjectID objectID)
    {
        if (objectID == WOEObjectID.AID_Footman)
        {
            PlaySE("36-AttackFootman");
        }
        else if (objectID == WOEObjectID.AID_Griffin)
        {
            PlaySE("55-AttackGriffin");
        }
        else if (objectID == WOEObjectID.AID_Cavalry)
        {
            PlaySE("51-AttackKnight");
        }
        else if (objectID == WOEObjectID.AID_Imperian)
        {
            PlaySE("26-BallistaFire");
        }
        else if (objectID == WOEObjectID.AID_BombTrojans)
        {
            PlaySE("48-BombTrojan");
        }
        else if (objectID == WOEObjectID.AID_Archer)
        {
            PlaySE("100-Attack1Hero3");
        }
        else if (objectID == WOEObjectID.AID_Thief)
        {
            PlaySE("44-AttackThief");
        }
        else if (objectID == WOEObjectID.AID_Flamen)
        {
            PlaySE("63-CureAquilifer");
        }
        else if (objectID == WOEObjectID.AID_Jakiro)
        {
            PlaySE("71-AttackIkaros");
        }
        else if (objectID == WOEObjectID.AID_Titan)
        {
            PlaySE("86-AttackGladiator");
        }
        else if (objectID == WOEObjectID.HID_Centurion)
        {
            PlaySE("90-Attack1Hero1");
        }
        else if (objectID == WOEObjectID.HID_Athena || objectID == WOEObjectID.HID_Cleopatra)
        {
            PlaySE("100-Attack1Hero3");
        }
        else if (objectID == WOEObjectID.HID_Anthony)
        {
            PlaySE("106-Attack1Hero4");
        }
        else if (objectID == WOEObjectID.AID_Centaur || objectID == WOEObjectID.AID_Tauren)
        {
            PlaySE("36-AttackFootman");
        }
    }

    /// <summary>
    /// IDs without a branch, including every building, play no death sound.
    /// </summary>
    public void PlayDeadSE(WOEObjectID objectID)
    {
        if (objectID == WOEObjectID.AID_Footman)
        {
            PlaySE("38-DeadFootman");
        }
        else if (objectID == WOEObjectID.AID_Cavalry || objectID == WOEObjectID.AID_Centaur)
        {
            PlaySE("53-DeadKnight");
        }
        else if (objectID == WOEObjectID.AID_Griffin)
        {
            PlaySE("57-DeadGriffin");
        }
        else if (objectID == WOEObjectID.AID_Imperian)
        {
            PlaySE("42-DeadScorpius");
        }
        else if (objectID == WOEObjectID.AID_BombTrojans)
        {
            PlaySE("49-DeadTrojan");
        }
        else if (objectID == WOEObjectID.AID_Archer)
        {
            PlaySE("61-DeadImperial");
        }
        else if (objectID == WOEObjectID.AID_Thief)
        {
            PlaySE("46-DeadThief");
        }
        else if (objectID == WOEObjectID.AID_Flamen)
        {
            PlaySE("64-DeadAquilifer");
        }
        else if (objectID == WOEObjectID.AID_Jakiro)
        {
            PlaySE("73-DeadIkaros");
        }
        else if (objectID == WOEObjectID.AID_Titan || objectID == WOEObjectID.AID_Tauren)
        {
            PlaySE("88-DeadGladiator");
        }
        else if (objectID == WOEObjectID.HID_Centurion)
        {
            PlaySE("93-DeadHero1");
        }
        else if (objectID == WOEObjectID.HID_Athena || objectID == WOEObjectID.HID_Cleopatra)
        {
            PlaySE("103-DeadHero3");
        }
        else if (objectID == WOEObjectID.HID_Anthony)
        {
            PlaySE("107-DeadHero4");
        }
    }

    /// <summary>
    /// Impact sounds for ranged attackers, both units and towers; PlayShootFireSE plays the
    /// matching launch sounds.
    /// </summary>
    public void PlayShootHitSE(WOEObjectID objectID)
    {
        if (objectID == WOEObjectID.AID_Archer)
        {
            PlaySE("60-HitImperial");
        }
        else if (objectID == WOEObjectID.BID_ArcherTower)
        {
            PlaySE("25-ArrowHit");
        }
        else if (objectID == WOEObjectID.AID_Griffin)
        {
            PlaySE("56-HitGriffin");
        }
        else if (objectID == WOEObjectID.AID_Imperian)
        {
            PlaySE("41-HitScorpius");
        }
        else if (objectID == WOEObjectID.BID_BallistaTower)
        {
            PlaySE("27-BallistaHit");
        }
        else if (objectID == WOEObjectID.BID_FireBombard)
        {
            PlaySE("29-CannonHit");
        }
        else if (objectID == WOEObjectID.BID_AntiAirTower)
        {
            PlaySE("34-AntiAirTowerHi");
        }
        else if (objectID == WOEObjectID.AID_Titan)
        {
            PlaySE("87-HitGladiator");
        }
        else if (objectID == WOEObjectID.BID_VulcanStatue)
        {
            PlaySE("31-FireCannonHit");
        }
    }

    /// <summary>
    /// Impact sounds for melee attackers only; ranged IDs fall through and play nothing.
    /// </summary>
    public void PlayFightHitSE(WOEObjectID objectID)
    {
        if (objectID == WOEObjectID.AID_Footman)
        {
            PlaySE("37-HitFootman");
        }
        else if (objectID == WOEObjectID.AID_Cavalry || objectID == WOEObjectID.AID_Centaur || objectID == WOEObjectID.AID_Tauren)
        {
            PlaySE("52-HitKnight");
        }
        else if (objectID == WOEObjectID.AID_Thief)
        {
            PlaySE("45-HitThief");
        }
        else if (objectID == WOEObjectID.HID_Centurion || objectID == WOEObjectID.HID_Anthony)
        {
            PlaySE("92-HitHero1");
        }
        else if (objectID == WOEObjectID.HID_Athena || objectID == WOEObjectID.HID_Cleopatra)
        {
            PlaySE("102-HitHero3");
        }
    }

    public void PlayShootFireSE(WOEObjectID objectID)
    {
        if (objectID == WOEObjectID.AID_Archer)
        {
            PlaySE("59-AttackImperial");
        }
        else if (objectID == WOEObjectID.BID_ArcherTower)
        {
            PlaySE("24-ArrowFire");
        }
        else if (objectID == WOEObjectID.BID_AntiAirTower)
        {
            PlaySE("33-AntiAirTowerFire");
        }
        else if (objectID == WOEObjectID.BID_BallistaTower)
        {
            PlaySE("26-BallistaFire");
        }
        else if (objectID == WOEObjectID.BID_FireBombard)
        {
            PlaySE("28-CannonFire");
        }
        else if (objectID == WOEObjectID.AID_Imperian)
        {
            PlaySE("26-BallistaFire");
        }
        else if (objectID == WOEObjectID.AID_Griffin)
        {
            PlaySE("55-AttackGriffin");
        }
        else if (objectID == WOEObjectID.BID_VulcanStatue)
        {
            PlaySE("30-FireCannonFire");
        }
        else if (objectID == WOEObjectID.BID_JupiterStatue)
        {
            PlaySE("32-JupiterStatueFire");
        }
    }

    /// <summary>
    /// Every ID outside the three named groups falls to the generic put-down clip, so some clip is
    /// always requested.
    /// </summary>
    public void SelectAndPutSE(WOEObjectID objectID)
    {
        if (objectID == WOEObjectID.BID_Barracks || objectID == WOEObjectID.BID_MilitaryCamp || objectID == WOEObjectID.BID_EmpireCastle)
        {
            PlaySE("12-BuildArmyChecked");
        }
        else if (objectID == WOEObjectID.BID_Barn || objectID == WOEObjectID.BID_Farm)
        {
            PlaySE("11-BarnChecked");
        }
        else if (objectID == WOEObjectID.BID_GoldMine || objectID == WOEObjectID.BID_GoldStorage || objectID == WOEObjectID.BID_IronStorage)
        {
            PlaySE("10-GoldStorageChecked");
        }
        else if (objectID == WOEObjectID.BID_BallistaTower || objectID == WOEObjectID.BID_ArcherTower || objectID == WOEObjectID.BID_FireBombard
            || objectID == WOEObjectID.BID_RocketDefence || objectID == WOEObjectID.BID_IceBombard || objectID == WOEObjectID.BID_JupiterStatue
            || objectID == WOEObjectID.BID_VulcanStatue || objectID == WOEObjectID.BID_GuardianEagle)
        {
            PlaySE("16-DefenceChecked");
        }
        else
        {
            PlaySE("13-BuildPutDown");
        }
    }

    public void PlayBirdSE()
    {
        // Random.value lies in 0 to 1, so roughly 60 percent of calls request the bird clip, which
        // is then still subject to its own throttle.
        if (Random.value < 0.6f)
        {
            PlaySE("04-Bird");
        }
    }

    public void PlaySeaSE()
    {
        PlaySE("06-Sea");
    }

    /// <summary>
    /// Plays the second-attack clip for each hero; all other IDs play nothing.
    /// </summary>
    public void PlaySillSE(WOEObjectID objectID)
    {
        if (objectID == WOEObjectID.HID_Centurion)
        {
            PlaySE("91-Attack2Hero1");
        }
        else if (objectID == WOEObjectID.HID_Athena || objectID == WOEObjectID.HID_Cleopatra)
        {
            PlaySE("101-Attack2Hero3");
        }
        else if (objectID == WOEObjectID.HID_Anthony)
        {
            PlaySE("108-Attack2Hero4");
        }
    }

    public void PlayGlassBroken()
    {
        PlaySE("112-GlassBroken");
    }

    public void PlayLightingPreSE()
    {
        PlaySE("109-LightingPre");
    }

    /// <summary>
    /// A final hit selects the long clip, and any other hit selects the short one.
    /// </summary>
    public void PlayLightingAttack(bool isFinalHit = false)
    {
        if (isFinalHit)
        {
            PlaySE("110-LightingAttackLong");
        }
        else
        {
            PlaySE("111-LightingAttackShort");
        }
    }

    /// <summary>
    /// Returns the same SEData that PlaySE uses, so changing its LimitTime or Time changes later
    /// throttling. Unknown names return null.
    /// </summary>
    public SEData GetSfx(string sName)
    {
        if (seDict.ContainsKey(sName))
        {
            return seDict[sName];
        }
        return null;
    }
}

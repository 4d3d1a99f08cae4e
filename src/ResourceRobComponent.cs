/*
 * Tracks how much of one resource a defending building can still lose and turns damage into
 * plunder. Init records the totals and caches the battle scene manager, the opponent's data and
 * the empire-challenge flag. Robbed accumulates damage and pays out a share proportional to damage
 * over total HP. It credits the attacker and debits the opponent, then updates battle totals, UI,
 * achievements, the storage animation and the loot effect. For gold and food taken from
 * non-collector buildings, part of the loss can flow back to the opponent through world-battle
 * returns and the vault.
 */
using UnityEngine;

public class ResourceRobComponent : MonoBehaviour
{
    [SerializeField]
    protected CryptoIntVar mTotalRobCount = 0;

    [SerializeField]
    protected CryptoIntVar mCanRobCount = 0;

    [SerializeField]
    protected int mTotalHP;

    protected StorageAnim mAnim;
    protected BattleSceneManager mManager;
    protected Resource mRobResource;
    protected PlayerData mOpponentData;
    /// <summary>
    /// Damage since the last non-zero payout. It carries over while payouts round to zero, so small
    /// hits eventually add up.
    /// </summary>
    protected int mAccumDamage;
    protected bool mIsEmpireChallenge;

    private ParticleSystem mLootEffect;

    private TownCenter townCenter;
    private Vault vault;

    public int robCount
    {
        get { return mTotalRobCount; }
    }

    public void Init(Resource resource, int totalRobCount, int totalHP, ObjectAnim anim = null)
    {
        mRobResource = resource;
        mTotalRobCount = totalRobCount;
        mCanRobCount = mTotalRobCount;
        mTotalHP = totalHP;
        mAnim = anim as StorageAnim;
        mAccumDamage = 0;
        
        mManager = WOECamera.instance.activeSceneManager as BattleSceneManager;

        mOpponentData = PlayerManager.instance.Opponent;
        SnsGameManager snsgm = SnsGameManager.instance;
        mIsEmpireChallenge = snsgm.battleType == SnsGameManager.BattleType.LocalBattle && snsgm.challenge.m_StageId=="EmpireChallenge";
    }

    public void Clear()
    {
        if (mLootEffect != null)
        {
            EffectManager.instance.UnSpawnLootObject(mLootEffect.gameObject);
            mLootEffect = null;
        }
    }

    public int Robbed(int curHP, int damage)
    {
        // When nothing is left, or this is not a battle scene, there is no plunder, no side
        // effect, and no damage is accumulated.
        if ((int)mCanRobCount == 0 || mManager == null)
        {
            return 0;
        }

        mAccumDamage += damage;
        int plunderedNum = 0;

        // A destroyed building hands over everything remaining.
        if (curHP == 0)
        {
            plunderedNum = mCanRobCount;
        }
        else
        {
            // For example, with HP 1000, rob total 5000 and 150 accumulated damage, the ratio is
            // 0.15, giving 750, clamped to what remains. The accumulator resets only on a non-zero
            // payout.
            float ratioHP = (float)mAccumDamage / (float)mTotalHP;
            plunderedNum = Mathf.Clamp((int)(ratioHP * mTotalRobCount), 0, mCanRobCount);

            if (plunderedNum != 0)
            {
                mAccumDamage = 0;
            }
        }
        // In Challenge battles the building yields nothing, even though accumulated damage may
        // already have been reset above.
        if (SnsGameManager.instance.battleType == SnsGameManager.BattleType.Challenge)
        {
            plunderedNum = 0;
        }
        mCanRobCount -= plunderedNum;

        if (!mIsEmpireChallenge)
        {
            // The attacker's gain is scaled by RobGoldRate, while battle totals and opponent
            // debits use the unscaled amount.
            int num = (int)(plunderedNum * PlayerManager.instance.RobGoldRate);
            WOECamera.instance.buildSceneManager.ChangeResource(mRobResource, num);
        }

        if (mRobResource == Resource.RESOURCE_Gold)
        {
            mManager.goldPlundered += plunderedNum;
            mManager.canRobGoldCount -= plunderedNum;


            //金币收集器被抢仍然保留抢走的金币，宝库具有减少损失功能，此处只有地方仓库走这个逻辑
            ResourceCollector randomCollector = gameObject.GetComponent<ResourceCollector>();
            // Only non-collector buildings debit the opponent here.
            if (randomCollector == null)
            {
                float lostRate = (WOECamera.instance.activeSceneManager as BattleSceneManager).goldLostRateByVault;
                // For example, 1000 plundered at lost rate 0.8 deducts 800 from the opponent and
                // counts 200 as protected.
                int lostNum = (int)(plunderedNum * lostRate);

                (WOECamera.instance.activeSceneManager as BattleSceneManager).protectedGoldByVault
                    += plunderedNum - lostNum;

                mOpponentData.AddGold(-lostNum);

                // The world-battle return is taken out first, so the vault refund is computed on
                // what remains.
                int realRobber = plunderedNum - returnResourceInWorldBattle(mRobResource, plunderedNum);
                returnResourceByVault(mRobResource, realRobber);
            }

            if (!mIsEmpireChallenge)
            {
                CocGameManager.instance.battleUI.UpdateEnemyGold(mManager.canRobGoldCount);
            }

            // The achievement counter gets the RobGoldRate-scaled amount.
            int robNum = (int)(plunderedNum * PlayerManager.instance.RobGoldRate); 
            PlayerManager.instance.achievements[16].CurrentValue += robNum;
            PlayerManager.instance.achievements[16].isDirty = true;
        }
        else if (mRobResource == Resource.RESOURCE_Food)
        {
            mManager.foodPlundered += plunderedNum;
            mManager.canRobFoodCount -= plunderedNum;

            ResourceCollector randomCollector = gameObject.GetComponent<ResourceCollector>();
            if (randomCollector == null)
            {
                mOpponentData.AddFood(-plunderedNum);
                returnResourceInWorldBattle(Resource.RESOURCE_Food, plunderedNum);
            }
            if (!mIsEmpireChallenge)
            {
                CocGameManager.instance.battleUI.UpdateEnemyFood(mManager.canRobFoodCount);
            }

            // The food achievement is also scaled by RobGoldRate.
            int robNum = (int)(plunderedNum * PlayerManager.instance.RobGoldRate);
            PlayerManager.instance.achievements[17].CurrentValue += robNum;
            PlayerManager.instance.achievements[17].isDirty = true;
        }
        else if (mRobResource == Resource.RESOURCE_Diamond)
        {
            mManager.gemPlundered += plunderedNum;
            mManager.canRobGemCount -= plunderedNum;
            ResourceCollector randomCollector = gameObject.GetComponent<ResourceCollector>();
            if (randomCollector == null)
            {
                // Gems are only debited; they get no world-battle or vault return.
                mOpponentData.AddGem(-plunderedNum);
            }
        }

        if (mIsEmpireChallenge)
        {
            CocGameManager.instance.battleUI.UpdateEmpireChallengeResource(mRobResource, plunderedNum);
        }

        if (mAnim != null)
        {
            // More than two thirds remaining shows level 2, more than one third shows level 1,
            // otherwise level 0. For example, 500 of 900 gives level 1. Levels only ever go down
            // here.
            if (mCanRobCount > mTotalRobCount * 0.666667f)
            {
                if (mAnim.StorageLevel > 2)
                {
                    mAnim.SetStorageLevel(2);
                }
            }
            else if (mCanRobCount > mTotalRobCount * 0.333333f)
            {
                if (mAnim.StorageLevel > 1)
                {
                    mAnim.SetStorageLevel(1);
                }
            }
            else
            {
                if (mAnim.StorageLevel > 0)
                {
                    mAnim.SetStorageLevel(0);
                }
            }
        }

        if (plunderedNum > 0)
        {
            // A gold or food loot effect is created once per building and replayed if it has
            // stopped; Clear hands it back to EffectManager.
            if (mLootEffect == null)
            {
                if (mRobResource == Resource.RESOURCE_Gold)
                {
                    mLootEffect = EffectManager.instance.EffectLootGold(transform.position);
                }
                else if (mRobResource == Resource.RESOURCE_Food)
                {
                    mLootEffect = EffectManager.instance.EffectLootFood(transform.position);
                }
            }
            else
            {
                if (mLootEffect.isStopped)
                {
                    mLootEffect.Play();
                }
            }
        }

        return plunderedNum;
    }

    private int returnResourceInWorldBattle(Resource resource, int plunderedNum)
    {
        // Returns happen only in world battles; the town center is looked up once and then cached.
        if(!SnsGameManager.instance.isWorldBattle)
        {
            return 0;
        }
        if (townCenter == null)
        {
            BattleSceneManager manager = WOECamera.instance.activeSceneManager as BattleSceneManager;
            if (manager != null)
            {
                var townCenterList = manager.GetBuilding(WOEObjectID.BID_TownCenter);

                if (townCenterList.Count > 0)
                {
                    townCenter = townCenterList[0] as TownCenter;
                }
            }
        }
        // The return share depends on the town center's level. For example, 1000 at a 0.1 return
        // percent gives 100 back.
        int returnResource = (int)(plunderedNum * Conf.BaseConf<Conf.RobResourceLimitConfManager>.Instance.GetReturnPercentByTLevel(townCenter.level));
        if (returnResource > 0)
        {
            if (resource == Resource.RESOURCE_Gold)
            {
                mOpponentData.AddGold(returnResource);
                mManager.returnGold += returnResource;
            }
            else if (resource == Resource.RESOURCE_Food)
            {
                mOpponentData.AddFood(returnResource);
                mManager.returnFood += returnResource;
            }
        }
        return returnResource;
    }

    private void returnResourceByVault(Resource resource, int plunderedNum)
    {
        // The vault is looked up once and cached; if there is no vault, or its resource differs,
        // nothing is refunded.
        if (vault == null)
        {
            BattleSceneManager manager = WOECamera.instance.activeSceneManager as BattleSceneManager;
            if (manager != null)
            {
                var vaultList = manager.GetBuilding(WOEObjectID.BID_Vault);

                if (vaultList.Count > 0)
                {
                    vault = vaultList[0] as Vault;
                }
            }
        }
        if (vault == null)
        {
            return;
        }
        if (vault.storageResource != resource)
        {
            return;
        }
        // For example, 800 at returnRate 0.25 gives 200, capped by the vault's free capacity; the
        // refund also adds to the opponent's vault capacity.
        int returnResource = (int)(plunderedNum * vault.returnRate);
        returnResource = System.Math.Min(returnResource, vault.curFreeCapacity);
        if (returnResource > 0)
        {
            if (resource == Resource.RESOURCE_Gold)
            {
                mOpponentData.AddGold(returnResource);
                mManager.returnGold += returnResource;
                mOpponentData.AddVaultCapacity(returnResource);
            }
            else if (resource == Resource.RESOURCE_Food)
            {
                mOpponentData.AddFood(returnResource);
                mManager.returnFood += returnResource;
                mOpponentData.AddVaultCapacity(returnResource);
            }
        }
    }
}

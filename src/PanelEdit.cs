/*
 * Edits map and building values. Start and SetMapInfo copy the player's nick name, gold and food
 * into the inputs, and SetBuildInfo stores the chosen building in mData and fills its stat labels.
 * OnClickApply validates the name, writes the inputs back to the player, redistributes resources
 * to storages, and applies the level either to the wall multi-selection of BuildSceneManager or to
 * mData. Pressing Delete with a building chosen asks for confirmation, and OnClickDelete removes
 * the selection.
 */
using UnityEngine;
using System.Collections.Generic;
public class PanelEdit : MonoBehaviour
{
    public UIInput iptMapName;
    public UIInput iptMapGood;
    public UIInput iptMapFood;
    public UILabel lblMapName;
    public UIInput level;
    public UILabel goldMax;
    public UILabel goldStorage;
    public UILabel foodMax;
    public UILabel foodStorage;
    public UILabel ironMax;
    public UILabel ironStorage;

    public UILabel objectID;
    public UILabel hp;
    public UILabel attack;
    public UILabel range;
    public UILabel attackType;
    public UILabel attackAreaRange;
    public UILabel info;

    /// <summary>
    /// Building last shown by SetBuildInfo. It gates the Delete prompt and is the target of
    /// single-building edits.
    /// </summary>
    private WOEBuilding mData;

    void Start()
    {
        iptMapName.text = PlayerManager.instance.Player.GetNickName();
        lblMapName.text = Conf.LangMappingKeys.GetString(PlayerManager.instance.Player.GetNickName());
        iptMapGood.text = PlayerManager.instance.Player.GetGold().ToString();
        iptMapFood.text = PlayerManager.instance.Player.GetFood().ToString();
    }

    void Update()
    {
        // Each key press opens a new confirmation while a building is chosen.
        if (Input.GetKeyDown(KeyCode.Delete) && mData != null)
        {
            DalteRen.instance.dialogUI.InitComplex(OnClickDelete, "Delete building?");
        }
    }

    /// <summary>
    /// With a wall multi-selection, the listed buildings are destroyed and the list is cleared;
    /// otherwise mData is destroyed. Either way mData is cleared, so Delete stops prompting.
    /// </summary>
    void OnClickDelete(bool ret)
    {
        if (ret)
        {
            BuildSceneManager buildSceneManager = WOECamera.instance.buildSceneManager;
            if (buildSceneManager.isSelectVol)
            {
                foreach (WOEBuilding woe in buildSceneManager.selectVolList)
                {
                    WOECamera.instance.activeSceneManager.DestroyObject(woe);
                }
                buildSceneManager.selectVolList.Clear();
            }
            else
            {
                WOECamera.instance.activeSceneManager.DestroyObject(mData);
            }
            mData = null;
        }
    }

    /// <summary>
    /// Storages are initialized per resource before the player's totals are assigned to them, and
    /// the inputs are refreshed from the player in between.
    /// </summary>
    public void SetMapInfo()
    {
        // 对物资仓房和资源保险箱进行分类初始化
        WOECamera.instance.activeSceneManager.InitResourceStorages(Resource.RESOURCE_Gold);
        WOECamera.instance.activeSceneManager.InitResourceStorages(Resource.RESOURCE_Food);
        WOECamera.instance.activeSceneManager.InitResourceStorages(Resource.RESOURCE_Iron);

        iptMapName.text = PlayerManager.instance.Player.GetNickName();
        lblMapName.text = Conf.LangMappingKeys.GetString(PlayerManager.instance.Player.GetNickName());
        iptMapGood.text = PlayerManager.instance.Player.GetGold().ToString();
        iptMapFood.text = PlayerManager.instance.Player.GetFood().ToString();

        WOECamera.instance.activeSceneManager.AssignResourceToStorages(Resource.RESOURCE_Gold,
         PlayerManager.instance.Player.GetGold(), true);
        WOECamera.instance.activeSceneManager.AssignResourceToStorages(Resource.RESOURCE_Food,
            PlayerManager.instance.Player.GetFood(), true);
        WOECamera.instance.activeSceneManager.AssignResourceToStorages(Resource.RESOURCE_Iron, PlayerManager.instance.Player.GetIron(), true);
    }

    public void SetBuildInfo(WOEBuilding data)
    {
        mData = data;
        objectID.text = data.objectID.ToString();
        level.text = data.level.ToString();
        hp.text = data.totalHP.ToString();

        // Every label is reset to Null first, so values from a previously shown building do not
        // remain. Only the fields that apply to this type are then filled.
        goldMax.text = "Null";
        goldStorage.text = "Null";
        foodMax.text = "Null";
        foodStorage.text = "Null";
        ironMax.text = "Null";
        ironStorage.text = "Null";

        attack.text = "Null";
        range.text = "Null";
        attackType.text = "Null";
        attackAreaRange.text = "Null";

        if (data is TownCenter)
        {
            goldMax.text = ((data as TownCenter)).maxStoredGold.ToString(); // 金币资源上限值
            goldStorage.text = ((data as TownCenter)).curStoredGold.ToString();// 当前存储金币的数量
            foodMax.text = ((data as TownCenter)).maxStoredFood.ToString();// 粮食资源上限值
            foodStorage.text = ((data as TownCenter)).curStoredFood.ToString();// 当前存储粮食的数量
        }
        else if (data is ResourceGarage)
        {
            // Only the resource this garage stores gets values; the others stay Null.
            if (((data as ResourceGarage)).storageResource == Resource.RESOURCE_Food)
            {
                foodMax.text = ((data as ResourceGarage)).totalStorageCapacity.ToString();
                goldStorage.text = "Null";
                foodStorage.text = ((data as ResourceGarage)).curStorageCapacity.ToString();
            }
            else if (((data as ResourceGarage)).storageResource == Resource.RESOURCE_Gold)
            {
                goldMax.text = ((data as ResourceGarage)).totalStorageCapacity.ToString(); 
                goldStorage.text = ((data as ResourceGarage)).curStorageCapacity.ToString();
                foodStorage.text = "Null";
            }
            else if (((data as ResourceGarage)).storageResource == Resource.RESOURCE_Iron)
            {
                ironMax.text = ((data as ResourceGarage)).totalStorageCapacity.ToString();
                ironStorage.text = ((data as ResourceGarage)).curStorageCapacity.ToString();
                goldStorage.text = "Null";
            }
        }
        else if (data is Defence)
        {
            attack.text = (data as Defence).attackComponent.damage.ToString();
            range.text = ((data as Defence)).attackComponent.range.ToString();
            // Any damage type other than DAMAGE_Single is shown as Area.
            if ((data as Defence).attackComponent.damageType == DamageType.DAMAGE_Single)
            {
                attackType.text = "Single";
            }
            else
            {
                attackType.text = "Area";
            }
            attackAreaRange.text = ((data as Defence)).attackComponent.areaRange.ToString();
        }
    }

    /// <summary>
    /// Applies the inputs in order. An empty name, or one that ConstrainPlayerName changes, aborts
    /// before anything is changed.
    /// </summary>
    public void OnClickApply()
    {
        int tempVal;
        string tempStr = string.Empty;

        info.text = "......";

        if (string.IsNullOrEmpty(iptMapName.text))
        {
            info.text = "Please input map name!";
            return;
        }

        // If the constrained name differs from the input at all, a tip is shown and nothing is
        // applied.
        tempStr = DalteRen.instance.ConstrainPlayerName(iptMapName.text);
        if (!tempStr.Equals(iptMapName.text))
        {
            DalteRen.instance.popupTips.PushTip(Conf.LangMappingKeys.WM_LongName, Color.red);
            return;
        }

        PlayerManager.instance.Player.SetNickName(tempStr);

        lblMapName.text = Conf.LangMappingKeys.GetString(tempStr);

        // Non-numeric gold or food input is ignored and the current value is kept.
        if (int.TryParse(iptMapGood.text, out tempVal))
        {
            PlayerManager.instance.Player.InitGold(tempVal);
        }

        if (int.TryParse(iptMapFood.text, out tempVal))
        {
            PlayerManager.instance.Player.InitFood(tempVal);
        }

        // Refreshes the storages and the inputs from the values just set.
        SetMapInfo();

        BuildSceneManager buildSceneManager = WOECamera.instance.buildSceneManager;

        if (buildSceneManager.isSelectVol)
        {
            // For walls, the level must parse or none of them changes. Each wall is reset with
            // InitWithPredefinedData before the new level is set and SetLevelUp applied, then it
            // is marked Dirty. SetBuildInfo in the loop leaves the last wall shown and held in
            // mData.
            if (int.TryParse(level.text, out tempVal))
            {
                List<WOEBuilding> woes = buildSceneManager.selectVolList;

                foreach (WOEBuilding woe in woes)
                {
                    woe.SendMessage("InitWithPredefinedData");
                    woe.level = tempVal;
                    woe.BuildingData.level = tempVal;
                    woe.SendMessage("SetLevelUp");
                    woe.Dirty = true;
                    SetBuildInfo(woe);
                }
            }
        }
        else
        { 

            if (mData != null)
            {

                // For a single building, InitWithPredefinedData and SetLevelUp run even when the
                // level text does not parse; only the level assignment depends on the parse.
                mData.SendMessage("InitWithPredefinedData");
                if (int.TryParse(level.text, out tempVal))
                {
                    mData.level = tempVal;
                    mData.BuildingData.level = tempVal;
                }
                mData.SendMessage("SetLevelUp");
                mData.Dirty = true; //在这里也进行脏数据标记
                SetBuildInfo(mData);
            }
        }
    }

    /// <summary>
    /// Adds the selected object to the wall selection only when the active scene manager is a
    /// BuildSceneManager and the selection has a WOEBuilding that is a Wall.
    /// </summary>
    void SelectVol()
    {
        BuildSceneManager buildSceneManager = WOECamera.instance.activeSceneManager as BuildSceneManager;
        if (buildSceneManager != null)
        {
            GameObject go = buildSceneManager.Selected;
            if (go == null)
            {
                return;
            }
            WOEBuilding selectedWoe = go.GetComponent<WOEBuilding>();
            if (selectedWoe == null)
            {
                return;
            }

            //只有点击墙的时候才开始选择墙
            if (!(selectedWoe is Wall))
            {
                return;
            }
            buildSceneManager.SelectVolBuilding(selectedWoe);
        }
    }
}

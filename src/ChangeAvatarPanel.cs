/*
 * Builds a scrollable grid of avatar items from the avatar config, lets the player pick one, and
 * reports the pick when the panel closes. SetAvatar fills the grid in one of two ways: with only
 * the unlocked avatars the server listed, or with every configured avatar shown locked, which
 * SetUnLockAvatar can then unlock by id. A click on any item runs updateChoosedBorder, which
 * records the chosen id and refreshes every border. OnClickClose dispatches ChangeAvatar so a
 * listener can read ChoosedId, then destroys the items.
 */
using UnityEngine;
using System.Collections.Generic;
using Conf;
public class ChangeAvatarPanel : NewEventDispatcher
{
    public UIGrid AvatarGird;
    public UIDraggablePanel DraggablePanel;

    private List<PlayerAvatar> listAvatars;

    private int choosedID;

    // Use this for initialization
    void Start()
    {
        transform.Find("BackgroundArea").Find("lab_title").GetComponent<UILabel>().text = Conf.LangMappingKeys.GetString("PA_CHANGE_PLAYER_AVATAR");
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Unsubscribes and destroys every spawned item, then drops the list so the next SetAvatar
    /// starts empty. choosedID is left alone, so ChoosedId still returns the last pick.
    /// </summary>
    public void Clear()
    {
        if (null != listAvatars)
        {
            foreach (PlayerAvatar item in listAvatars)
            {
                item.RemoveEventListener(PlayerAvatarEvent.Click, onChooseAvatarHandler);
                Destroy(item.gameObject);
            }

            listAvatars = null;
        }
    }

    /// <summary>
    /// Spawns one unlocked item for each matching pair of config id and server id, in config order.
    /// The loop has no break, so an id repeated in listUnlockID gives a repeated item, and server
    /// ids missing from the config are ignored.
    /// </summary>
    public void SetAvatar(List<SendGetAvatarListEvent.AvatarData> listUnlockID)
    {
        if (null == listAvatars)
        {
            listAvatars = new List<PlayerAvatar>();
        }

        List<Conf.PlayerAvatarData> listData = Conf.CnfPlayerAvatarManager.Instance.GetCnfAvatars();
        // LoadPrefab returns null until the asset bundle is loaded. In that case no items are
        // spawned, but the grid is still repositioned and the borders refreshed.
        GameObject prefab = LoadPrefabManager.instance.LoadPrefab(LoadPrefabManager.PlayerAvatarName);
        if (null != prefab)
        {
            foreach (Conf.PlayerAvatarData item in listData)
            {
                foreach (SendGetAvatarListEvent.AvatarData id in listUnlockID)
                {
                    if(item.id == id.id)
                    {
                        PlayerAvatar avatar = ((GameObject)GameObject.Instantiate(prefab)).GetComponent<PlayerAvatar>();
                        avatar.transform.parent = AvatarGird.transform;
                        avatar.ChangeAvatar(id.id);
                        avatar.SetUnLock(true);

                        avatar.HideFrame();
                        avatar.gameObject.AddComponent<UIDragPanelContents>();
                        avatar.gameObject.GetComponent<UIDragPanelContents>().draggablePanel = DraggablePanel;

                        avatar.AddEventListener(PlayerAvatarEvent.Click, onChooseAvatarHandler);
                        // Pre-flags the avatar the player currently uses, so updateChoosedBorder
                        // below takes it as the starting choice.
                        if (id.id == PlayerManager.instance.Player.avatar)
                        {
                            avatar.IsChoosed = true;
                        }
                        listAvatars.Add(avatar);
                    }
                }
            }
        }

        AvatarGird.repositionNow = true;

        updateChoosedBorder();
    }

    public void SetAvatar()
    {
        if (null == listAvatars)
        {
            listAvatars = new List<PlayerAvatar>();
        }

        List<Conf.PlayerAvatarData> listData = Conf.CnfPlayerAvatarManager.Instance.GetCnfAvatars();
        GameObject prefab = LoadPrefabManager.instance.LoadPrefab(LoadPrefabManager.PlayerAvatarName);
        
        if (null != prefab)
        {
            foreach (Conf.PlayerAvatarData item in listData)
            {
                

                PlayerAvatar avatar = ((GameObject)GameObject.Instantiate(prefab)).GetComponent<PlayerAvatar>();
                avatar.transform.parent = AvatarGird.transform;
                avatar.ChangeAvatar(item.id);
                avatar.SetUnLock(false);

                avatar.HideFrame();
                avatar.gameObject.AddComponent<UIDragPanelContents>();
                avatar.gameObject.GetComponent<UIDragPanelContents>().draggablePanel = DraggablePanel;

                avatar.AddEventListener(PlayerAvatarEvent.Click, onChooseAvatarHandler);
                if (item.id == PlayerManager.instance.Player.avatar)
                {
                    avatar.IsChoosed = true;
                }
                listAvatars.Add(avatar);

            }
        }
       
        AvatarGird.repositionNow = true;

        updateChoosedBorder();
    }

    /// <summary>
    /// Parses each id with int.Parse, which throws on non-numeric text, and unlocks the first item
    /// with that AvatarId. Ids that match no item are skipped.
    /// </summary>
    public void SetUnLockAvatar(List<string> listUnlockID)
    {
        foreach (string id in listUnlockID)
        {
            foreach (PlayerAvatar item in listAvatars)
            {
                if(int.Parse(id) == item.AvatarId)
                {
                    item.SetUnLock(true);
                    break;
                }
            }
        }
    }


    private void onChooseAvatarHandler(NewBaseEvent evt)
    {
        updateChoosedBorder();
    }

    private void updateChoosedBorder()
    {
        // Defaults to -1 so ChoosedId reports no choice when no item is flagged. If several items
        // are flagged, the last one in list order wins.
        choosedID = -1;
        if (null != listAvatars)
        {
            foreach (PlayerAvatar item in listAvatars)
            {
                if (item.IsChoosed)
                {
                    choosedID = item.AvatarId;
                }
                // SetChoosedBorder runs while IsChoosed still holds its value. The flag is cleared
                // afterwards, so it stays false until something sets it again.
                item.SetChoosedBorder();
                item.IsChoosed = false;
            }
        }
    }

    void OnClickClose()
    {
        // Dispatched before Clear so listeners handle the event while the items still exist.
        DispatchEvent(new PlayerAvatarEvent(PlayerAvatarEvent.ChangeAvatar));
        Clear();
        gameObject.SetActive(false);
    }

    public int ChoosedId
    {
        get
        {
            return choosedID;
        }
    }
}

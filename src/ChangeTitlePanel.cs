/*
 * Shows avatar titles from config in a grid, lets the player pick one, and fills the info, obtain
 * and expiration labels for the pick. SetTitle builds the grid in one of two ways: only the titles
 * the server listed, unlocked and carrying their server data, or every configured title locked,
 * which UpdateTitleList can then unlock by id. A click on any title runs updateChoosedBorder,
 * which records the chosen id and refreshes the labels and borders. OnClickClose dispatches
 * ChangeTitle so a listener can read ChoosedId, then destroys the titles.
 */
using UnityEngine;
using System.Collections.Generic;
using Conf;
public class ChangeTitlePanel : NewEventDispatcher
{
    public UILabel Title_Info;
    public UILabel Msg_Title_Info;
    public UILabel Title_Obtain;
    public UILabel Msg_Title_Obtain;

    public UILabel Msg_Expiration_Time;

    public PlayerAvatarTitle TitlePrefab;

    private List<PlayerAvatarTitle> listTitles;

    private int choosedID;

    // Use this for initialization
    void Start()
    {
        Title_Info.text = Conf.LangMappingKeys.GetString("PA_LABEL_TITLE_INFO");
        Title_Obtain.text = Conf.LangMappingKeys.GetString("PA_LABEL_TITLE_OBTAIN");
        transform.Find("BackgroundArea").Find("lab_title").GetComponent<UILabel>().text = Conf.LangMappingKeys.GetString("PA_CHANGE_PLAYER_AVATAR_TITLE");
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Leaves choosedID untouched, so ChoosedId still holds the last pick after the titles are
    /// destroyed.
    /// </summary>
    public void Clear()
    {
        if (null != listTitles)
        {
            foreach (PlayerAvatarTitle item in listTitles)
            {
                item.RemoveEventListener(PlayerAvatarEvent.Click, onChooseTitleHandler);
                Destroy(item.gameObject);
            }

            listTitles = null;
        }
    }

    public void SetTitle(List<SendGetTitleListEvent.AvatarTitleData> listUnlockID)
    {
        // A fresh list is assigned here, so titles from an earlier build are destroyed only if
        // Clear ran first.
        listTitles = new List<PlayerAvatarTitle>();

        List<Conf.PlayerAvatarTitleData> listData = Conf.CnfPlayerAvatarManager.Instance.GetCnfAvatarTitles();
        if (null != TitlePrefab)
        {
            Transform trans = TitlePrefab.transform.parent;
            foreach (Conf.PlayerAvatarTitleData item in listData)
            {
                // Matches by id and breaks on the first match, so a duplicated server entry still
                // gives one title. Config titles missing from the server list are skipped.
                foreach (SendGetTitleListEvent.AvatarTitleData id in listUnlockID)
                {
                    if (id.id == item.id)
                    {
                        PlayerAvatarTitle title = (PlayerAvatarTitle)PlayerAvatarTitle.Instantiate(TitlePrefab);
                        title.transform.parent = trans;
                        title.gameObject.SetActive(true);

                        title.SetInfo(item);
                        title.SetServerInfo(id);

                        title.SetUnLock(true);

                        title.AddEventListener(PlayerAvatarEvent.Click, onChooseTitleHandler);
                        listTitles.Add(title);

                        // Flags the title the player currently wears, so updateChoosedBorder below
                        // selects it and fills the labels.
                        if (item.id == PlayerManager.instance.Player.avatar_title)
                        {
                            title.IsChoosed = true;
                        }

                        break;
                    }

                }


            }

            // The template stays under the grid parent, so it is deactivated to keep only the
            // spawned copies visible.
            TitlePrefab.gameObject.SetActive(false);

            trans.GetComponent<UIGrid>().repositionNow = true;

            updateChoosedBorder();
        }
    }

    public void SetTitle()
    {
        listTitles = new List<PlayerAvatarTitle>();

        List<Conf.PlayerAvatarTitleData> listData = Conf.CnfPlayerAvatarManager.Instance.GetCnfAvatarTitles();
        if (null != TitlePrefab)
        {
            Transform trans = TitlePrefab.transform.parent;
            foreach (Conf.PlayerAvatarTitleData item in listData)
            {
                PlayerAvatarTitle title = (PlayerAvatarTitle)PlayerAvatarTitle.Instantiate(TitlePrefab);
                title.transform.parent = trans;
                title.gameObject.SetActive(true);

                title.SetInfo(item);

                title.SetUnLock(false);

                title.AddEventListener(PlayerAvatarEvent.Click, onChooseTitleHandler);
                listTitles.Add(title);

                if (item.id == PlayerManager.instance.Player.avatar_title)
                {
                    title.IsChoosed = true;
                }
            }

            TitlePrefab.gameObject.SetActive(false);

            trans.GetComponent<UIGrid>().repositionNow = true;

            updateChoosedBorder();
        }
    }

    /// <summary>
    /// No break here, so every title with the parsed id is unlocked. int.Parse throws on
    /// non-numeric text.
    /// </summary>
    public void UpdateTitleList(List<string> listUnlockID)
    {
        foreach (string id in listUnlockID)
        {
            foreach (PlayerAvatarTitle item in listTitles)
            {
                if (int.Parse(id) == item.TitleData.id)
                {
                    item.SetUnLock(true);
                }
            }
        }
    }
    
    private void updateChoosedBorder()
    {
        // -1 means no title is flagged; in that case the labels keep their previous text.
        choosedID = -1;
        if (null != listTitles)
        {
            foreach (PlayerAvatarTitle item in listTitles)
            {
                if (item.IsChoosed)
                {
                    Conf.PlayerAvatarTitleData d = item.TitleData;
                    choosedID = d.id;

                    Msg_Title_Info.text = Conf.LangMappingKeys.GetString(d.info);

                    Msg_Title_Obtain.text = Conf.LangMappingKeys.GetString(d.obtain);

                    SendGetTitleListEvent.AvatarTitleData server = item.ServerData;
                    // An expiration of -1 hides the label. Any other value is read as a Unix
                    // timestamp, formatted as yyyy-MM-dd and placed into the PA_EXPIRATION_TIME
                    // text.
                    if (server.expiration == -1)
                    {
                        Msg_Expiration_Time.gameObject.SetActive(false);
                    }
                    else
                    {
                        Msg_Expiration_Time.gameObject.SetActive(true);
                        string t = WOEUtility.ConvertUnixTimestamp(server.expiration, "yyyy-MM-dd");
                        string str = Conf.LangMappingKeys.GetString("PA_EXPIRATION_TIME");
                        Msg_Expiration_Time.text = string.Format(str, t);
                    }
                }
                // The border is set while IsChoosed still holds its value, and clearing the flag
                // afterwards leaves every flag false.
                item.SetChoosedBorder();
                item.IsChoosed = false;
            }
        }
    }

    private void onChooseTitleHandler(NewBaseEvent evt)
    {
        updateChoosedBorder();
    }

    void OnClickClose()
    {
        // Dispatched before Clear so listeners run while the titles still exist.
        DispatchEvent(new PlayerAvatarEvent(PlayerAvatarEvent.ChangeTitle));
        Clear();
        this.gameObject.SetActive(false);
    }

    public int ChoosedId
    {
        get
        {
            return choosedID;
        }
    }
}

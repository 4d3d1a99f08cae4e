/*
 * Lays out avatar frames from config as a vertical scrolling list with an unlocked section and a
 * locked section, each under its own header. SetFrame must run first; it spawns every enabled
 * frame into the locked list. UpdateFrameList then moves the frames the server listed into the
 * unlocked list, subscribes them to clicks, and builds both sections, placing each header and
 * frame by a running y offset. A click on an unlocked frame stores its id for FrameId and
 * dispatches ChangeFrame.
 */
using UnityEngine;
using System.Collections.Generic;
using Conf;
public class ChangeFramePanel : NewEventDispatcher
{
    public PlayerAvatarFrame TitlePrefab;
    public PlayerAvatarFrame FramePrefab;

    private List<PlayerAvatarFrame> listLockFrames;
    private List<PlayerAvatarFrame> listUnlockFrames;

    private float offset = 0f;

    private int frameID;

    // Use this for initialization
    void Start()
    {
        transform.Find("BackgroundArea").Find("lab_title").GetComponent<UILabel>().text = Conf.LangMappingKeys.GetString("PA_CHANGE_PALYER_AVATAR_FRAME");
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Headers are also stored in the two lists, so destroying both lists removes them too. offset
    /// is reset so a later layout starts at the top.
    /// </summary>
    public void Clear()
    {
        if (null != listUnlockFrames)
        {
            foreach (PlayerAvatarFrame item in listUnlockFrames)
            {
                Destroy(item.gameObject);
            }

            listUnlockFrames = null;
        }

        if (null != listLockFrames)
        {
            foreach (PlayerAvatarFrame item in listLockFrames)
            {
                item.RemoveEventListener(PlayerAvatarEvent.Click, onChooseFrameHandler);
                Destroy(item.gameObject);
            }

            listLockFrames = null;
        }

        offset = 0f;
    }

    public void SetFrame()
    {
        listLockFrames = new List<PlayerAvatarFrame>();
        listUnlockFrames = new List<PlayerAvatarFrame>();

        List<Conf.PlayerAvatarFrameData> listData = Conf.CnfPlayerAvatarManager.Instance.GetCnfAvatarFrames();
        if (null != FramePrefab)
        {
            Transform framePrefabTF = FramePrefab.transform;
            foreach (Conf.PlayerAvatarFrameData item in listData)
            {
                // Only config rows whose enable equals 1 get a frame, and every frame starts in
                // the locked list.
                if( item.enable == 1 )
                {
                    PlayerAvatarFrame frame = (PlayerAvatarFrame)PlayerAvatarFrame.Instantiate(FramePrefab);
                    frame.transform.parent = framePrefabTF.parent;
                    frame.gameObject.SetActive(true);

                    frame.InitFrame(item.id, item.desc, item.unlock_desc);
                    listLockFrames.Add(frame);
                }    
                  
            }
        }
    }

    public void UpdateFrameList(List<SendGetFrameListEvent.AvatarFrameData> listUnlockID)
    {
        foreach (SendGetFrameListEvent.AvatarFrameData id in listUnlockID)
        {
            for (int i = 0; i < listLockFrames.Count; ++i)
            {
				PlayerAvatarFrame item = listLockFrames[i];
                if (id.id == item.FrameId)
                {
                    item.AddEventListener(PlayerAvatarEvent.Click, onChooseFrameHandler);
                    listUnlockFrames.Add(item);
                    // Removing at i is safe because the loop breaks right after, so each server id
                    // moves at most one frame.
                    listLockFrames.RemoveAt(i);
                    break;
                }
            }
        }

        // The unlocked section is built first and the locked one second, so the locked header
        // starts below the last unlocked frame.
        offset = 0f;
        createFrameList(true);
        createFrameList(false);
    }
    
    private void createFrameList(bool isUnlcok)
    {
        string title = string.Empty;
        List<PlayerAvatarFrame> listTmpFrames;

        if (isUnlcok)
        {
            title = Conf.LangMappingKeys.GetString("PA_FRAME_UNLOCK");
            listTmpFrames = listUnlockFrames;
        }
        else
        {
            title = Conf.LangMappingKeys.GetString("PA_FRAME_LOCK");
            listTmpFrames = listLockFrames;
        }

        PlayerAvatarFrame header = (PlayerAvatarFrame)PlayerAvatarFrame.Instantiate(TitlePrefab);
        header.gameObject.SetActive(true);
        header.InitTitle(title);
        header.transform.parent = TitlePrefab.transform.parent;
        header.transform.localScale = Vector3.one;

        // Items stack downward from y=0. With a header of height 40 and frames of height 100, the
        // header sits at 0 and the frames at -40 and -140, and offset ends at 240 for the next
        // section.
        Vector3 pos = Vector3.zero;
        pos.y -= offset;
        header.transform.localPosition = pos;

        offset += header.Height;

        Transform tf = FramePrefab.transform;
        foreach (PlayerAvatarFrame item in listTmpFrames)
        {
            // Frames join the drag scrolling only when the frame prefab's parent carries a
            // UIDraggablePanel.
            if (null != tf.parent.GetComponent<UIDraggablePanel>())
            {
                item.gameObject.AddComponent<UIDragPanelContents>();
                item.gameObject.GetComponent<UIDragPanelContents>().draggablePanel = tf.parent.GetComponent<UIDraggablePanel>();
            }

            item.SetUnlock(isUnlcok);

            item.transform.localScale = Vector3.one;
            pos = Vector3.zero;
            pos.y -= offset;
            item.transform.localPosition = pos;

            offset += item.Height;
        }

        // The header is appended after the loop, so it isn't laid out as a frame here, yet Clear
        // still destroys it along with the list.
        listTmpFrames.Add(header);
    }

    private void onChooseFrameHandler(NewBaseEvent evt)
    {
        // Stores the first unlocked frame flagged as chosen and clears its flag. FrameId stays -1
        // if no frame is flagged.
        frameID = -1;
        foreach (PlayerAvatarFrame item in listUnlockFrames)
        {
            if (item.IsChoosed)
            {
                item.IsChoosed = false;
                frameID = item.FrameId;
                break;
            }
        }

        DispatchEvent(new PlayerAvatarEvent(PlayerAvatarEvent.ChangeFrame));
    }

    void OnClickClose()
    {
        Clear();
        this.gameObject.SetActive(false);
    }

    public int FrameId
    {
        get
        {
            return frameID;
        }
    }
}

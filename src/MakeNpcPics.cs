/*
 * Fetches a JSON list of NPC uids from a web endpoint and, one at a time, builds each uid's base.
 * For each base it raises walls that lag the town center by more than a set gap, renders the
 * ground, obstacle and pop layers to a fixed-size image, and writes that image as a PNG named by
 * town level, player level and uid. takeScreenShotDelegate points at TakeScreenshot while uids
 * remain and is cleared after the last one. The class never invokes it itself; each call saves one
 * picture and starts the next build.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System;


public class MakeNpcPics : MonoBehaviour
{
    /// <summary>
    /// Cached singleton, filled lazily by the instance getter.
    /// </summary>
    static MakeNpcPics mInstance;

    public delegate void TakeScreenShotDelegate();

    public TakeScreenShotDelegate takeScreenShotDelegate;

    List<string> uidList;

    /// <summary>
    /// Index of the next uid to build, so it is always one past curUid.
    /// </summary>
    int listIndex;

    string curUid;

    /// <summary>
    /// Largest allowed gap between town center level and wall level; zero until SetWallGap is
    /// called.
    /// </summary>
    int mGapOfWall;

    public static MakeNpcPics instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = UISingletonManager.Instance.Singleton<MakeNpcPics>();
            }
            return mInstance;
        }
    }

    public void MakePics()
    {
        StartCoroutine(getNpcUids());
    }

    IEnumerator getNpcUids()
    {
        WWW www = new WWW("http://npc.game.example/get_npc_uid.php");
        yield return www;

        // On a failed request nothing is built and the delegate keeps its previous value.
        if (www.isDone && string.IsNullOrEmpty(www.error))
        {
            takeScreenShotDelegate = TakeScreenshot;

            uidList = new List<string>();

            ArrayList tData = NSSnsProxy.Instance.jsonDecode(www.text) as ArrayList;

            foreach (string tempData in tData)
            {
                uidList.Add(tempData);
            }

            listIndex = 0;
            GetNextUid();
        }
        else
        {
            Debug.Log("www.error;" + www.error);
        }
    }

    void GetNextUid()
    {
        // An empty list falls straight to the else branch and clears the delegate.
        if (listIndex < uidList.Count)
        {
            curUid = uidList[listIndex];
            ++listIndex;
            CocGameManager.instance.BuildToFriend(curUid);
        }
        else
        {
            takeScreenShotDelegate = null;
        }
    }


    void TakeScreenshot()
    {
        FixedWallLevels();

        // A failure for one uid is only logged, so the loop still moves on to the next base.
        try
        {
            SaveScreenshot();
        }
        catch (Exception e)
        {
            Debug.LogError("SaveScreenshot failed for uid " + curUid + ": " + e);
        }
        GetNextUid();
    }

    void SaveScreenshot()
    {
		int ImageWidth = 768;
		int ImageHeight = 480;
        LayerMask screenshotMask =
              1 << LayerMask.NameToLayer("Ground") | 1 << LayerMask.NameToLayer("Obstacles") | 1 << LayerMask.NameToLayer("Pop");


        var _unityCameras = Camera.allCameras;
        List<Camera> cameraList = new List<Camera>(_unityCameras.Length);

        int cameraMask = (int)screenshotMask;
        foreach (var item in _unityCameras)
        {
            // A camera is kept if it draws any of the three layers.
            if ((item.cullingMask & cameraMask) != 0)
            {
                cameraList.Add(item);
            }
        }

        //根据深度排序
        cameraList.Sort((cam1, cam2) =>
        {
            // Ascending depth, so later cameras draw over earlier ones in the shared texture.
            return cam1.depth.CompareTo(cam2.depth);
        });

        //创建一个放置相机的容器
        var cameraContainer = new GameObject("__ScreenshotCameraContainer", typeof(Camera));
        var screenShotCamera = cameraContainer.GetComponent<Camera>();
        //创建ScreenShot
        var temporary = RenderTexture.GetTemporary(ImageWidth, ImageHeight, 16, RenderTextureFormat.ARGB32, RenderTextureReadWrite.Default, 4);
        Texture2D texture = null;
        try
        {
		// orthographicSize is half the view height, so 16 gives 32 world units across 480 pixels,
		// 15 pixels per unit; each camera's own size is restored after its render.
		float SCREEN_SHOT_ORTHO = 16;
        float lastOrthoSize = 1;
        foreach (var item in cameraList)
        {
            lastOrthoSize = item.orthographicSize;
			item.orthographicSize = SCREEN_SHOT_ORTHO;
            screenShotCamera.CopyFrom(item);
            screenShotCamera.targetTexture = temporary;
            screenShotCamera.Render();
            item.orthographicSize = lastOrthoSize;
        }

        // ReadPixels reads from the active render texture, so this must be set first.
        RenderTexture.active = temporary;

		texture =
			new Texture2D(ImageWidth, ImageHeight, TextureFormat.RGB24, false);


        texture.ReadPixels(new Rect(0, 0, ImageWidth, ImageHeight), 0, 0, false);
        texture.Apply();

		int town_level = WOECamera.instance.activeSceneManager.GetBuilding(WOEObjectID.BID_TownCenter)[0].level;
		int town_exp = PlayerManager.instance.Opponent.GetLevel();

		var playerData = PlayerManager.instance.Opponent;
		int curExp = playerData.GetExp();
		string playerLevel = WOEUtility.PlayerExp2Level(curExp).ToString();

		// For town 5, player level 20 and uid abc, the file is Npc_Tlv5_Plv20_abc.png in the Town5
		// folder; if that folder is missing, WriteAllBytes throws and TakeScreenshot logs it.
		var curPath = "G:/百度云同步盘/Public/NPC筛选_20140626/Town" + town_level.ToString() + "/Npc_Tlv" + town_level.ToString() + "_Plv" + playerLevel + "_" + curUid + ".png";
        var bts = texture.EncodeToPNG();
        File.WriteAllBytes(curPath, bts);
        }
        finally
        {
		// Runs even when rendering or saving throws, so the temporary texture and camera object do
		// not pile up across uids.
		RenderTexture.active = null;

		RenderTexture.ReleaseTemporary(temporary);

		if (texture != null)
		{
			Destroy(texture);
		}

		Destroy(cameraContainer);
        }
    }

    public void SetWallGap(int gap)
    {
        mGapOfWall = gap;
    }

    void FixedWallLevels()
    {
        int adjustOffset = 0;
        int adjustLevel = 0;

        int townlevel = WOECamera.instance.activeSceneManager.GetBuilding(WOEObjectID.BID_TownCenter)[0].level;

        var buildingList = WOECamera.instance.activeSceneManager.GetBuildingList();

        foreach (var item in buildingList)
        {
            if (item is Wall)
            {
                // With town 8 and gap 2, a level 3 wall gets offset 5, level 8 clamped to the
                // range 3 to 6, giving 6; a level 6 wall is left alone.
                if (townlevel - item.level > mGapOfWall)
                {
                    adjustOffset = townlevel - item.level;
                    adjustOffset = Mathf.Clamp(adjustOffset, 0, adjustOffset);

                    adjustLevel = item.level + adjustOffset;
                    adjustLevel = Mathf.Clamp(adjustLevel, item.level, townlevel - mGapOfWall);
                    item.level = adjustLevel;
                    // Both the scene object and its data record take the new level, and Dirty
                    // flags it for the save below.
                    item.BuildingData.level = (CryptoIntVar)adjustLevel;
                    item.SetLevelUp();
                    item.Dirty = true;
                }
            }
        }

        SetAndDeleteBuildDatas protocol = new SetAndDeleteBuildDatas();
        // The changed buildings are queued for sending only when setData reports success.
        if (protocol.setData(false))
        {
            NSSnsProxy.Instance.addToSendQueue(protocol);
        }
    }
}

/*
 * Creates one TempleInfoUI card for each entry of magicList under InfoParent on Start, lays them
 * out in a row, and keeps them in infoList.
 */
using UnityEngine;
using System.Collections.Generic;
using Conf;

public class TempleUI : MonoBehaviour
{
    public WOEObjectID[] magicList;
    public GameObject TempleInfoPrefab;
    public GameObject InfoParent;
    List<TempleInfoUI> infoList = new List<TempleInfoUI>();

    // Use this for initialization
	void Start ()
    {
        GameObject go = null;
        TempleInfoUI infoui = null;
        for (int i = 0; i < magicList.Length; i++)
        {
            go = GameObject.Instantiate(TempleInfoPrefab, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
            go.transform.parent = InfoParent.transform;
            // Scale is reset after parenting because assigning transform.parent keeps the world
            // scale rather than the local one.
            go.transform.localScale = new Vector3(1, 1, 1);
            // Cards sit 225 units apart on x: the third card (i = 2) is placed at x = 450.
            go.transform.localPosition = new Vector3(i * 225, 0, 0);

            infoui = go.GetComponent<TempleInfoUI>();
            infoui.Init(magicList[i]);
            infoList.Add(infoui);
        }
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}
}

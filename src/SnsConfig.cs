/*
 * Serializable network settings. NSSnsProxy uses dynamicAssert as the library bytes, copies snsUrl
 * into the library config in Awake, and copies the other values in Start.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[System.Serializable]
public class SnsConfig
{

    public bool snsUseHash = false;

    public TextAsset dynamicAssert;

    public string snsUrl = "http://sns.example/run.php";

    public float snsHeartDelta = 300;

    public bool snsUseZlib = true;

    public bool snsUseMD5 = true;

    public bool snsUseQueue = true;

    public int snsRetryTimes = 3;

    /// <summary>
    /// 发送失败了几次提示用户
    /// </summary>
    public int snsErrorTimes = 1;

    public List<float> snsTimeouts = new List<float> { 5f, 10f, 15f };
}

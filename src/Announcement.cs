/*
 * Plain record of one announcement: its text, time stamp, display weight and normal or shop type.
 */
using System;
using UnityEngine;

public class Announcement
{
    public string ID;

    public announceType Type;

    public string Title;
    
    public string Message;

    public int TimeStamp;

    public int DisplayWeight;

    public enum announceType
    {
        Normal,
        Shop
    }
}

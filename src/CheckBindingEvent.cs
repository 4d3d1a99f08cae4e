using UnityEngine;
using System;
using System.Collections;
using System.Text; 
using System.Security.Cryptography;

public class CheckBindingEvent : NSSnsEvent 
{
    string api_name = "api.checkBinding";
    public CheckBindingEvent() { }

    public override void encode() { base.encode(); }

    public override void decode() { base.decode(); }

    public void setData()
    {
        addJsonData("api_name", api_name);
        addJsonData("site_id", PlayerManager.instance.Player.SITE_ID);
        addJsonData("device_id", PlayerManager.instance.Player.DT_ID);
    }

    public Hashtable Data
    {
        get
        {
            return RecvData;
        }
    }

    public void getData()
    {
        PlayerManager.instance.Player.USER_NAME = (string)RecvData["username"];
        PlayerManager.instance.Player.PASSWORD = getMd5Hash((string)RecvData["password"]) ;
    }
    private string getMd5Hash(string argInput)
    {
        MD5 MD5Hash = MD5.Create();
        // Convert the input string to a byte array and compute the hash.      
        byte[] argbuffer = MD5Hash.ComputeHash(
            Encoding.Default.GetBytes(argInput));

        // Create a new Stringbuilder to collect the bytes
        // and create a string.
        StringBuilder stringBuilder = new StringBuilder(argbuffer.Length * 2);

        // Loop through each byte of the hashed data 
        // and format each one as a hexadecimal string.
        for (int i = 0; i < argbuffer.Length; i++)
        {
            stringBuilder.Append(argbuffer[i].ToString("x2"));
        }
        // Return the hexadecimal string.
        return stringBuilder.ToString();
    }
}

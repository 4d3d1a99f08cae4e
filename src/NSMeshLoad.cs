/*
 * Loads an assembly from the bytes of a TextAsset and creates a MeshEncrypt.MeshCheck from it by
 * reflection. It polls that object each frame until its status field turns non-zero, then shows
 * the key values it returns on screen. If the asset is missing or the type is not found, nothing
 * runs and the default messages stay displayed.
 */
using UnityEngine;
using System;
using System.Reflection;

public class NSMeshLoad : MonoBehaviour
{
    public TextAsset meshes = null;

    /// <summary>
    /// Reflection handles found once in Start and reused every frame.
    /// </summary>
    private object mMeshObj = null;
    private FieldInfo mFStatus = null;
    private MethodInfo mMthUpdate = null;
    private MethodInfo mMthMeshKey = null;
    private MethodInfo mMthCodeKey = null;
    private int mCounter = 0;
    private string mLogStr = "No input!";
    private string mCodeStr = "Not finished!";

    // Use this for initialization
    void Start()
    {
        String logStr = null;
        Assembly asm = null;
        Type t = null;

        if (null != meshes)
        {
            asm = Assembly.Load(meshes.bytes);
            t = Type.GetType("MeshEncrypt.MeshCheck, " + asm.FullName);

            if (t != null)
            {
                logStr = "Type = " + t;
                mLogStr = logStr;

                mMeshObj = Activator.CreateInstance(t);
                mFStatus = t.GetField("status");
                mMthUpdate = t.GetMethod("update");
                mMthMeshKey = t.GetMethod("meshKey");
                mMthCodeKey = t.GetMethod("codeKey");
            }
        }
        mCounter = 0;
    }

    /// <summary>
    /// While status is 0, the object's update method runs every frame. After that the counter
    /// advances, and meshKey and codeKey are read and appended only on the tenth such frame.
    /// </summary>
    void Update()
    {
        int status = 0;

        if (null == mMeshObj)
        {
            return;
        }
        status = (int)mFStatus.GetValue(mMeshObj);
        if (status == 0)
        {
            mMthUpdate.Invoke(mMeshObj, null);
        }
        else
        {
            ++mCounter;
            if (10 == mCounter)
            {
                mLogStr += ", Key = " + mMthMeshKey.Invoke(mMeshObj, null);
                mCodeStr += mMthCodeKey.Invoke(mMeshObj, null);
            }
        }
    }

    void OnGUI()
    {
        GUILayout.Label("Code:" + mCodeStr);
        GUILayout.Label(mLogStr, GUILayout.Height(50));
        if (GUILayout.Button("Close"))
        {
            // The Close button quits the game.
            DalteRen.GameQuit(true);
        }
    }
}

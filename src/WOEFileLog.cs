/*
 * Unity singleton that sends each unhandled exception to the server once, whether it comes from
 * Unity's log callback or from JsonDataReflector. Each report goes out as a ClientLogEvent, and
 * repeats are dropped by comparing stack traces. In debug mode it also builds a text log and a
 * list of counts. Key A saves one run to A.txt and keeps its counts. Key B saves the next run to
 * B.txt and writes the per-line differences against A to C.txt.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using SgJson;

public class WOEFileLog : MonoBehaviour
{
    private const string FILE_A_PATH = "A.txt";
    private const string FILE_B_PATH = "B.txt";
    private const string FILE_C_PATH = "C.txt";
    
    /// <summary>
    /// Set in Awake; the most recently awakened component wins.
    /// </summary>
    private static WOEFileLog mInstance;
    public static WOEFileLog instance { get { return mInstance; } }

    public bool debug = false;

    string mLogStr;
    /// <summary>
    /// mAList holds the counts saved by the last A press; mBList collects counts logged since then.
    /// </summary>
    List<int> mAList;
    List<int> mBList;

    int lineCount;

    List<string> mExceptionLog;

    void Awake()
    {
        mInstance = this;
        mLogStr = string.Empty;
        mAList = new List<int>();
        mBList = new List<int>();
        lineCount = 1;
        mExceptionLog = new List<string>();  
    }

    void OnEnable()
    {
        // Both subscriptions are undone in OnDisable, so a disabled component receives no
        // callbacks.
        JsonDataReflector.Instance.AddExceptionListener(SendClientException);
        Application.logMessageReceived += LogCallBack;
    }

    void OnDisable()
    {
        JsonDataReflector.Instance.RemoveExceptionListener(SendClientException);
        Application.logMessageReceived -= LogCallBack;
    }

    void LogCallBack(string logString, string stackTrace, LogType type)
    {
        if (type == LogType.Exception)
        {
            SendClientException(logString, stackTrace);
        }
    }

    /// <summary>
    /// Nothing is sent until the player has a DT_ID. Each stack trace is remembered for the
    /// component's lifetime, so a repeated trace is sent only once.
    /// </summary>
    public void SendClientException(string logString, string stackTrace)
    {
        if (string.IsNullOrEmpty(PlayerManager.instance.Player.DT_ID))
        {
            return;
        }
        foreach (string s in this.mExceptionLog)
        {
            if (string.Equals(s, stackTrace))
            {
                return;
            }
        }
        this.mExceptionLog.Add(stackTrace);

        ClientLogEvent e = new ClientLogEvent();
        e.setData(logString, stackTrace);
        NSSnsProxy.Instance.addToSendQueue(e);
    }

    public void Log(int count)
    {
		if( !debug )
			return;

        if (WOECamera.instance.activeSceneManager is LowLimitSceneManager)
        {
            return;
        }

        // Numbered line such as "3. 17" when lineCount is 3 and count is 17. The count also goes
        // to mBList for the later A/B comparison.
        mLogStr += lineCount++ + ". " + count.ToString() + "\n";
        mBList.Add(count);
    }

    public void Log(string str)
    {
		if( !debug )
			return;

        if (WOECamera.instance.activeSceneManager is LowLimitSceneManager)
        {
            return;
        }

        // String entries are not numbered and do not enter mBList; they are tagged with the replay
        // fixed-update count.
        mLogStr += str + " " + ReplayManager.instance.fixedUpdateCount + "\n";
    }

    void Update()
    {
        if (debug && Input.GetKeyUp(KeyCode.E))
        {
            // In debug mode, key E throws, and the exception comes back through LogCallBack to
            // SendClientException.
            throw new Exception("exception !!!! " + UnityEngine.Random.Range(0f, 99999f));
        }

        if (!debug)
            return;

		if( Input.GetKeyUp( KeyCode.A ) )
		{
			// Saves run A, then clears the text and moves the current counts into mAList so the
			// next run starts empty.
			File.WriteAllText(FILE_A_PATH, mLogStr);
			mLogStr = string.Empty;
			lineCount = 1;
			mAList.AddRange(mBList);
			mBList.Clear();
		}

		if( Input.GetKeyUp(KeyCode.B ) )
		{
			// Unlike A, this keeps mLogStr and mBList.
			File.WriteAllText(FILE_B_PATH, mLogStr);
			
			lineCount = 1;
			// Walks to the longer list's length. If A has 3 counts and B has 2, C.txt gets "1.
			// a0-b0", "2. a1-b1", then "B is out of range". lineCount advances only on difference
			// lines.
			int toCount = mAList.Count > mBList.Count ? mAList.Count : mBList.Count;
			
			string log = string.Empty;
			
			for (int i = 0; i < toCount; i++)
			{
				if (i > mAList.Count - 1)
				{
					log += "A is out of range\n"; ;
					continue;
				}
				
				if (i > mBList.Count - 1)
				{
					log += "B is out of range\n"; ;
					continue;
				}
				
				log += lineCount++ + ". " + (mAList[i] - mBList[i]) + "\n";
			}
			
			File.WriteAllText(FILE_C_PATH, log);
		}
    }
}

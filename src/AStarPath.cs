using UnityEngine;
using System.Collections.Generic;

public class FindPathRequest
{
    public WOEAvatar    avatar;
    public List<WOEObject> targetList;

    public FindPathRequest(WOEAvatar avat, List<WOEObject> list)
    {
        avatar      = avat;
        targetList  = list;
    }
}

public class AStarPath : MonoBehaviour 
{
    #region  singleton

    private static AStarPath mInstance = null;

    public static AStarPath instance
    {
        get
        {
            if( mInstance == null )
            {
#if BMDEBUG
                GDebug.LogError("AStarPath 에러 : 인스턴스 찾기 실패");
#endif
            }

            return mInstance;
        }
    }

    #endregion

    private const int PROCESS_REQUEST_PER_FRAME = 20;

    private AStarPathMacro             mMacroPathFinder;
    private List<FindPathRequest>      mRequestList = new List<FindPathRequest>();

    void Awake()
    {
        mInstance       = this;
        mMacroPathFinder = GetComponent<AStarPathMacro>();  
    }

    protected void FixedUpdate()
    {
        if( mRequestList == null )
            return;

        int iFindCount = mRequestList.Count > PROCESS_REQUEST_PER_FRAME ? PROCESS_REQUEST_PER_FRAME : mRequestList.Count;

        for (int i = 0; i < iFindCount; i++)
        {
            FindPathHelper( mRequestList[i] );
        }

        mRequestList.RemoveRange(0, iFindCount);
    }
	
	public void FindPath(WOEAvatar avatar, List<WOEObject> targetList)
    {
        FindPath(avatar, targetList, false);
    }

    public void FindPath(WOEAvatar avatar, List<WOEObject> targetList, bool bImmediately)
    {
        if (bImmediately || avatar is NPC)
        { // AStartPath는 npc 만 이곳을 통해서 쓰고 있율. 그래서 npc는 바로 처리 했음.
            mMacroPathFinder.FindPath(avatar, targetList);
        }
        else
        {
            mRequestList.Add(new FindPathRequest(avatar, targetList));
        }
    }
	
	private void FindPathHelper(FindPathRequest request)
    {
        WOEFileLog.instance.Log(request.avatar.uID + " FindPathHelper");
        mMacroPathFinder.FindPath(request.avatar, request.targetList);
	}

    public List<Vector3> GetPath( int pathFinderID )
    {
        return mMacroPathFinder.GetPath( pathFinderID );
    }

    public bool CheckBorder(MapRect rect)
    {
        return mMacroPathFinder.CheckBorder( rect );
    }

    public bool CheckBorder(MapPos pos)
    {
        return mMacroPathFinder.CheckBorder( pos );
    }

    public void UpdateGraph(MapRect rect, WOEObjectID objectID, bool newOperate = true)
    {
        mMacroPathFinder.UpdateGraph(rect, objectID, newOperate);
    }

    public bool IsWalkable(MapPos pos)
    {
        return mMacroPathFinder.IsWalkable( pos );
    }

    public bool CanBeArrive(MapPos pos)
    {
        return mMacroPathFinder.CanBeArrive( pos );
    }

    public MapPos GetWalkableSurround( MapPos pos )
    {
        return mMacroPathFinder.GetWalkableSurround( pos );
    }

    public void Clear()
    {
        mRequestList.Clear();
        mMacroPathFinder.Clear();
    }
}

/*
 * Turns mouse and touch input into map camera control and object interaction. Each frame Update
 * sends input through ProcessMouse or ProcessTouches into ProcessTouch, which raycasts against the
 * ground and objects. It then either passes taps, long presses and drags to the active scene
 * manager or pans and pinch-zooms the camera itself. Every camera move and zoom is followed by
 * ConstrainToBounds, which keeps the visible ground inside the world corners and reports through
 * playSeaMusic which side of the sea line the view is on. SetGameMode must run before input does
 * anything, because ProcessTouch returns early while no scene manager is active.
 */
using System.Collections.Generic;
using UnityEngine;

public class WOECamera : MonoBehaviour
{
    public delegate void PlaySeaMusicDelegate(bool play);

    public bool useMouse = true;
    public bool useTouch = true;
    public bool reverseWheel = true;
    /// <summary>
    /// -1 sets every bit, so by default the input raycasts hit colliders on all layers.
    /// </summary>
    public LayerMask eventReceiverMask = -1;
    /// <summary>
    /// Scales how much of each pan is kept as momentum: with 35, each drag frame adds about 0.35 ×
    /// 0.67 ≈ 0.23 of its delta to mMomentum.
    /// </summary>
    public float momentumAmount = 35f;
    /// <summary>
    /// Both thresholds are compared with the distance between two ground hit points, so they are in
    /// world units, not pixels; touch needs a ten times longer move than the mouse before a press
    /// becomes a drag.
    /// </summary>
    public float mouseDragThreshold = 4f;
    public float touchDragThreshold = 40f;

    //--------Camera Property--------
    private const float REF_ASPECT = 1.333333f;
    /// <summary>
    /// Largest orthographic size at the 4:3 reference aspect; Start scales it by REF_ASPECT /
    /// aspect, so wider screens get a smaller limit.
    /// </summary>
    private const float REF_SIZE_MAX = 23.2f;
    /// <summary>
    /// Wheel and pinch may zoom in as far as SIZE_MIN, but once input stops LateZoom eases the size
    /// back up to SIZE_MOREMIN.
    /// </summary>
    private const float SIZE_MOREMIN = 5.2f;
    private const float SIZE_MIN = 4f;
    private const float DEFAULT_SIZE = 8f;
    private const float SCROLL_SPEED = 12f;
    private const float ZOOM_RECOVER_SPEED = 2f;
    /// <summary>
    /// Seconds a press must stay within the drag threshold before it counts as a long press.
    /// </summary>
    private const float HOLD_TO_PRESS_TIME = 0.6f;
    //-------------------------------

    static WOECamera mInstance;

    /// <summary>
    /// Set in Awake to the opposite of this object's forward direction.
    /// </summary>
    public static Vector3 s_VectorBack;
    /// <summary>
    /// World corners of the allowed ground area; only their x and z are used by ConstrainRect.
    /// </summary>
    public Transform worldBottomLeft;
    public Transform worldTopRight;
    /// <summary>
    /// Two points on the line between sea and land; CalculateConstrainOffset tests which side of it
    /// the view corner is on.
    /// </summary>
    public Transform seaStart;
    public Transform seaEnd;

    protected BuildSceneManager mBuildSceneManager;
    protected BattleSceneManager mBattleSceneManager;
    protected FriendSceneManager mFriendSceneManager;
    protected ReplaySceneManager mReplaySceneManager;
    protected PVPSceneManager mPVPSceneManager;
    protected CustomMapSceneManager mCustomMapSceneMgr;
    protected WonderSceneManager mWonderSceneMgr;

    /// <summary>
    /// Both cameras always get the same orthographic size; mCam is the one used for raycasts and
    /// screen conversions.
    /// </summary>
    public Camera mCam;
    public Camera mCam3D;
    private SceneManager mSceneManager;
    /// <summary>
    /// mHit is overwritten by every raycast in this class; Press and Drag read it and mLastHit as
    /// the object last hit.
    /// </summary>
    private RaycastHit mHit;
    private RaycastHit mLastHit;
    /// <summary>
    /// Whole clip range of mCam, so input raycasts reach anything the camera can draw.
    /// </summary>
    private float mRayDist;

    private bool mIsEditor = false;
    private float mLastZoomTime;
    private Vector3 mMomentum = Vector3.zero;
    /// <summary>
    /// Camera forward with only the yaw kept, so it lies flat on the ground plane; used to project
    /// view corners to height zero.
    /// </summary>
    private Vector3 mForward = Vector3.zero;
    private float mSizeMax;
    /// <summary>
    /// Hold time accumulated by Press and reset on release.
    /// </summary>
    private float mPressTime;
    private int mLastTouchCount;
    private CameraShake[] mShakeArr;

    /// <summary>
    /// Per-pointer state: one instance for the mouse and one per finger id, kept between frames so
    /// press point, drag anchor and hold time survive.
    /// </summary>
    public class MouseOrTouch
    {
        public Vector3 inputPos;                    // Current position of the mouse or finger
        public Vector3 pressPos;            // Position where the touch was started
        public Vector3 lastDragPos;            // Position where the drag was started
        public Vector3 lastZoomPos;            // Position of the last zoom
        /// <summary>
        /// Screen movement of the finger since last frame; the pinch code subtracts it to get last
        /// frame's position.
        /// </summary>
        public Vector3 deltaPos;
        public GameObject current;          // Current game object under the touch
        public float pressElapseTime;       // Time elapsed since the touch was pressed down
        public bool dragStarted;            // Indicates whether the movement was large enough to start a drag
        /// <summary>
        /// Set on the pointer whose drag the scene manager took over; while mIgnoreOtherWhenDrag is
        /// on, only this pointer is processed.
        /// </summary>
        public bool dragIngoreOthers;
        /// <summary>
        /// Set on all remaining fingers when another finger lifts, so next frame their drag
        /// restarts from the current ground point.
        /// </summary>
        public bool needReset;
        /// <summary>
        /// Position in Input's touch list this frame; indices 0 and 1 drive the pinch.
        /// </summary>
        public int index;
    }

    enum UserInputType
    {
        Press = 0, 
        Release,
        Drag
    }

    /// <summary>
    /// State for Press and Drag only; ProcessTouch keeps its state per pointer instead.
    /// </summary>
    private UserInputType mUserInput = UserInputType.Release;
    private MouseOrTouch mMouse = new MouseOrTouch();
    private MouseOrTouch mCurrentTouch;
    /// <summary>
    /// Finger id to pointer state; GetTouch creates entries and ProcessTouches removes them when
    /// the finger is released.
    /// </summary>
    Dictionary<int, MouseOrTouch> mTouches = new Dictionary<int, MouseOrTouch>();

    /// <summary>
    /// Returns the WOECamera that last ran Awake, or null before any has.
    /// </summary>
    static public WOECamera instance { get { if (mInstance == null) { } return mInstance; } }
    public SceneManager activeSceneManager { get { return mSceneManager; } }
    public BuildSceneManager buildSceneManager { get { return mBuildSceneManager; } }
    public Camera camera { get { return mCam; } }
    [SerializeField]
    bool mEnableInput = true;
    public bool enableInput { get { return mEnableInput; } set { mEnableInput = value; } }

    /// <summary>
    /// Looks up the state for a finger id, creating and storing an empty one on first use, so the
    /// result is never null.
    /// </summary>
    public MouseOrTouch GetTouch(int id)
    {
        MouseOrTouch touch;
        if(!mTouches.TryGetValue(id ,out touch))
        {
            touch = new MouseOrTouch();
            mTouches.Add(id , touch);
        }
        return touch;
    }

    public void RemoveTouch(int id)
    {
        mTouches.Remove(id);
    }

    /// <summary>
    /// Counts pointers that hold something: the mouse or a finger counts only while its press
    /// raycast hit an object and it has not been released. Update treats zero as nothing held
    /// before spending momentum, and ProcessTouch uses more than one to switch from panning to
    /// pinching.
    /// </summary>
    public int touchCount
    {
        get
        {
            int count = 0;
            if(mMouse.current != null)
            {
                count++;
            }
            foreach(var mouseOrTouch in mTouches.Values)
            {
                if(mouseOrTouch.current != null)
                {
                    count++;
                }
            }
            return count;
        }
    }

    void Awake()
    {
        // Platform picks the input path: mobile players use touch, everything else the mouse.
        mInstance = this;

        useMouse = false;
        useTouch = false;
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            useTouch = true;
        }
        else
        {
            useMouse = true;
        }
        // In the editor the mouse is also read when useTouch is set (see Update).
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)   
        {
            mIsEditor = true;
        }
        mShakeArr = gameObject.GetComponentsInChildren<CameraShake>();
        s_VectorBack = -transform.forward;
    }

    void Start()
    {
        // Sets the size to DEFAULT_SIZE and the camera to its start position; the bounds are
        // applied at the end of Start.
        Reset(1f);

        UICamera.castUI = false;
        mRayDist = mCam.farClipPlane - mCam.nearClipPlane;
        mForward = Quaternion.Euler( 0 , mCam.transform.rotation.eulerAngles.y , 0) * Vector3.forward;
        // For a 16:9 screen: 23.2 × 1.333333 / 1.7778 ≈ 17.4.
        mSizeMax = REF_SIZE_MAX * REF_ASPECT / mCam.aspect;

        // All scene managers are components on one object named SceneManager; SetGameMode picks
        // among them.
        GameObject sceneManager = GameObject.Find("SceneManager");
        mBuildSceneManager = sceneManager.GetComponent<BuildSceneManager>();
        mBattleSceneManager = sceneManager.GetComponent<BattleSceneManager>();
        mFriendSceneManager = sceneManager.GetComponent<FriendSceneManager>();
        mReplaySceneManager = sceneManager.GetComponent<ReplaySceneManager>();
        mPVPSceneManager = sceneManager.GetComponent<PVPSceneManager>();
        mCustomMapSceneMgr = sceneManager.GetComponent<CustomMapSceneManager>();
        mWonderSceneMgr = sceneManager.GetComponent<WonderSceneManager>();
        ConstrainToBounds();
    }

    /// <summary>
    /// Also works as a zoom preset: scale 1 gives size 8 and scale 2 gives 16, set directly without
    /// the zoom clamp.
    /// </summary>
    public void Reset(float scale)
    {
        mCam.orthographicSize = DEFAULT_SIZE * scale;
        mCam3D.orthographicSize = DEFAULT_SIZE * scale;
        transform.position = new Vector3(20, 30, -20);
    }

    void Update()
    {
        {
            // The mouse is read in the editor even with touch settings, so touch builds can be
            // tried with a mouse.
            if (useMouse || (useTouch && mIsEditor))
            {
                if (mEnableInput)
                {
                    ProcessMouse();
                }
            }

            if (useTouch && mEnableInput)
            {
                ProcessTouches();
            }

            // Momentum moves the camera only while no pointer holds an object; SpringDampen
            // returns this frame's step and shrinks mMomentum, and strength 9 lets the camera
            // glide.
            if (touchCount == 0 && mMomentum.magnitude > 0.01f)
            {
                MoveCamera(NGUIMath.SpringDampen(ref mMomentum, 9f, Time.deltaTime));
                ConstrainToBounds();
            }
            else
            {
                // While something is held, momentum is drained faster (strength 20) without moving
                // the camera.
                NGUIMath.SpringDampen(ref mMomentum, 20f, Time.deltaTime);
            }
        }
    }

    void ProcessMouse()
    {
        float reverseWheelFactor = 1f;
        float scrollAmt = Input.GetAxis("Mouse ScrollWheel");
        if (scrollAmt != 0f)
        {
            // With reverseWheel, a positive wheel axis shrinks the size and zooms in; e.g. 0.1 ×
            // 12 makes the size 1.2 smaller.
            if (reverseWheel)
            {
                reverseWheelFactor = -1f;
            }
            Zoom(reverseWheelFactor * scrollAmt * SCROLL_SPEED);

            mLastZoomTime = Time.realtimeSinceStartup;
        }
        else
        {
            // Zoom recovery waits 0.1 s after the last wheel tick so it does not fight a scroll in
            // progress.
            if (Time.realtimeSinceStartup - mLastZoomTime > 0.1f)
            {
                LateZoom();
            }
        }

        // Wheel zoom is handled above this check; clicks and drags are dropped while the UI takes
        // input.
        if( UICamera.castUI )
            return;

        bool mousePressed = Input.GetMouseButtonDown(0);
        bool mouseHeld = Input.GetMouseButton(0);
        bool mouseReleased = Input.GetMouseButtonUp(0);
        mMouse.inputPos = Input.mousePosition;
        mCurrentTouch = mMouse;
        ProcessTouch( mousePressed, mouseHeld, mouseReleased );
    }

    void ProcessTouches()
    {
        if( UICamera.castUI )
            return;

        for (int i = 0; i < Input.touchCount; i++ )
        {
            Touch touch = Input.GetTouch( i );
            mCurrentTouch = GetTouch(touch.fingerId);
            if (mCurrentTouch != null)
            {
                mCurrentTouch.inputPos = touch.position;
                mCurrentTouch.deltaPos = touch.deltaPosition;
                mCurrentTouch.index = i;
                bool pressed = touch.phase == TouchPhase.Began;
                bool pressing = touch.phase == TouchPhase.Stationary || touch.phase == TouchPhase.Moved;
                bool released = touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled;
                ProcessTouch( pressed, pressing, released );

                // When a finger lifts, the other fingers restart their drag next frame so the
                // camera does not jump to a stale anchor or pinch partner.
                if (released)
                {
                    RemoveTouch(touch.fingerId);
                    foreach (MouseOrTouch mot in mTouches.Values)
                    {
                        mot.needReset = true;
                    }
                }
            }
            mCurrentTouch = null;
        }

        // Zoom recovery starts only once every finger is off the screen.
        if (Input.touchCount == 0)
        {
            LateZoom();
        }
    }

    /// <summary>
    /// Runs the input state machine for mCurrentTouch, which callers must set first. Each phase
    /// raycasts on its own and does nothing if the ray hits nothing. Press records the hit object
    /// and ground point. Holding either becomes a drag past the threshold, fires a long press after
    /// HOLD_TO_PRESS_TIME, or, once dragging, offers the drag to the scene manager before panning
    /// or pinching. Release reports the end of a drag or a tap and clears the pointer.
    /// </summary>
    void ProcessTouch( bool pressed, bool pressing, bool unpressed)
    {
        // While a scene manager owns a drag, every other pointer is ignored until that pointer is
        // released.
        if( mIgnoreOtherWhenDrag && !mCurrentTouch.dragIngoreOthers )
            return;
        if( null == mSceneManager )
            return;
        bool isMouse_ = (mCurrentTouch == mMouse);
        float drag_threshold = isMouse_ ? mouseDragThreshold : touchDragThreshold;
        // Raycast into the screen
        if (pressed && Physics.Raycast(mCam.ScreenPointToRay(mCurrentTouch.inputPos), out mHit, mRayDist, (int)eventReceiverMask))
        {
            // The object is the parent of the hit collider's transform, so input colliders must
            // sit on a child of the object.
            mCurrentTouch.current = mHit.transform.parent.gameObject;
            mCurrentTouch.pressPos = mHit.point;
            mCurrentTouch.pressElapseTime = 0f;
            mCurrentTouch.dragStarted = false;
            mCurrentTouch.lastZoomPos = mHit.point;
            mSceneManager.UpdateButtonDownPos(mCurrentTouch.pressPos);
        }

        // After another finger lifted, this pointer counts as already dragging from where it is
        // now, so its release will not count as a tap.
        if (mCurrentTouch.needReset && Physics.Raycast(mCam.ScreenPointToRay(mCurrentTouch.inputPos), out mHit, mRayDist, (int)eventReceiverMask))
        {
            // only start drag while start new touch
            mCurrentTouch.dragStarted = true;
            mCurrentTouch.lastDragPos = mHit.point;
            mCurrentTouch.needReset = false;
        }

        if (pressing && Physics.Raycast(mCam.ScreenPointToRay(mCurrentTouch.inputPos), out mHit, mRayDist, (int)eventReceiverMask))
        {
            if (!mCurrentTouch.dragStarted)
            {
                float distance = Vector3.Distance(mCurrentTouch.pressPos, mHit.point);
                // Touch example: a press at ground (10,0,10) becomes a drag only once the hit
                // point is more than 40 units away; a smaller move adds to the hold time instead.
                if (distance > drag_threshold)
                {
                    mCurrentTouch.dragStarted = true;
                    mCurrentTouch.lastDragPos = mHit.point;
                }
                else
                {
                    mCurrentTouch.pressElapseTime += Time.deltaTime;
                    if (mCurrentTouch.pressElapseTime > HOLD_TO_PRESS_TIME)
                    {
                        // Fires every frame once the hold passes 0.6 s, not just once.
                        mSceneManager.OnContinuePress(mCurrentTouch.current, mHit.point);
                    }
                }
            }
            else
            {
                // A true result means the scene manager handled the drag itself, so the camera
                // stays put and this pointer takes over input.
                if( !mSceneManager.OnDrag( mCurrentTouch.current , mHit.point ) )
                {
                    if (touchCount > 1)
                    {
                        // Two or more touches
                        if( mCurrentTouch.index == 0 )
                        {
                            mZoomStartPos = mCurrentTouch.inputPos;
                            mPreZoomStartPos = mCurrentTouch.deltaPos;
                        }
                        else if( mCurrentTouch.index == 1 )
                        {
                            mZoomEndPos = mCurrentTouch.inputPos;
                            mPreZoomEndPos = mCurrentTouch.deltaPos;

                            Vector3 e = mZoomStartPos - mZoomEndPos;
                            Vector3 s = mZoomStartPos - mPreZoomStartPos - ( mZoomEndPos - mPreZoomEndPos );
                            // Spreading the fingers shrinks the size and zooms in: a gap going
                            // from 300 to 400 pixels gives (300 − 400) / 200 = −0.5, so Zoom(−6).
                            float scroll = ( s.magnitude - e.magnitude ) / 200.0f;
                            Zoom(scroll * SCROLL_SPEED);
                        }
                        mCurrentTouch.lastZoomPos = mHit.point;
                    }
                    else
                    {
                        // lastDragPos is not updated while panning: moving the camera by this
                        // difference puts the same ground point back under the finger, so next
                        // frame's hit lands on lastDragPos again.
                        Vector3 delta = mCurrentTouch.lastDragPos - mHit.point;
                        delta.y = 0;
                        MoveCamera(delta);
                        ConstrainToBounds();

                        mMomentum = Vector3.Lerp(mMomentum, mMomentum + delta * ( 0.01f * momentumAmount), 0.67f);
                    }
                }
                else
                {
                    mCurrentTouch.dragIngoreOthers = true;
                    mIgnoreOtherWhenDrag = true;

                }

            }
        }

        if (unpressed && Physics.Raycast(mCam.ScreenPointToRay(mCurrentTouch.inputPos), out mHit, mRayDist, (int)eventReceiverMask))
        {
            // Touch or mouse was released
            if (mCurrentTouch.dragStarted)
            {
                // A drag ends with OnRelease; a press that never passed the threshold is a tap and
                // goes to OnPress with the release point.
                mSceneManager.OnRelease();
            }
            else
            {
                mSceneManager.OnPress(mCurrentTouch.current,mHit.point);
            }

            // Clearing current drops this pointer out of touchCount, which lets momentum resume.
            mCurrentTouch.current = null;
            mCurrentTouch.dragIngoreOthers = false;
            mIgnoreOtherWhenDrag = false;
        }
    }

    /// <summary>
    /// Press and release handling that uses the shared mHit. Holding adds frame time, zeroes
    /// momentum and, past 0.6 s with nothing selected, sends OnPress for the hit object's parent.
    /// Release sends OnRelease after a Drag state or OnPress otherwise, then resets the state and
    /// the hold time.
    /// </summary>
    void Press( bool isPressed )
    {
        if (null == mSceneManager)
            return;

        if (isPressed)
        {
            if (mUserInput == UserInputType.Drag)
                return;

            mPressTime += Time.deltaTime;
            if (mPressTime > HOLD_TO_PRESS_TIME && mSceneManager.Selected == null)
            {
                mSceneManager.OnPress(mHit.transform.parent.gameObject, mHit.point);
            }
            mMomentum = Vector3.zero;
            mUserInput = UserInputType.Press;
        }
        else
        {
            if (mUserInput == UserInputType.Drag)
            {
                mSceneManager.OnRelease();
            }
            else
            {
                mSceneManager.OnPress(mHit.transform.parent.gameObject, mHit.point);
            }
            mUserInput = UserInputType.Release;
            mPressTime = 0f;
        }
    }

    /// <summary>
    /// If the build scene has a movable building selected and it is the one last hit, only the
    /// state changes to Drag, so the camera does not move under it; otherwise it pans and adds
    /// momentum as ProcessTouch does.
    /// </summary>
    void Drag( Vector3 delta )
    {
        if (null == mSceneManager)
            return;

        if (mSceneManager.Selected != null
            && mSceneManager.Selected == mLastHit.transform.parent.gameObject
            && mSceneManager.Selected.GetComponent<WOEBuilding>().canMove
            && mSceneManager is BuildSceneManager )
        {
            mUserInput = UserInputType.Drag;
            return;
        }

        MoveCamera(delta);
        ConstrainToBounds();
        mMomentum = Vector3.Lerp(mMomentum, mMomentum + delta * ( 0.01f * momentumAmount), 0.67f);
        mUserInput = UserInputType.Drag;
    }

    /// <summary>
    /// Adds delta to the size and clamps it to SIZE_MIN..mSizeMax; e.g. size 8 with delta −6
    /// becomes 4, not 2.
    /// </summary>
    void Zoom( float delta)
    {
        float sz = mCam.orthographicSize;
        sz += delta;
        sz = Mathf.Clamp(sz, SIZE_MIN, mSizeMax);
        mCam.orthographicSize = sz;
        mCam3D.orthographicSize = sz;
        ConstrainToBounds();
    }

    /// <summary>
    /// Eases sizes below 5.2 back toward it: from 4 with a 0.016 s frame, Lerp by 0.032 gives about
    /// 4.04, so recovery slows as it nears the target.
    /// </summary>
    void LateZoom()
    {
        float sz = mCam.orthographicSize;
        if( sz < SIZE_MOREMIN )
        {
            sz = Mathf.Lerp( sz, SIZE_MOREMIN, Time.deltaTime * ZOOM_RECOVER_SPEED );
            mCam.orthographicSize = sz;
            mCam3D.orthographicSize = sz;
            ConstrainToBounds();
        }
    }

    /// <summary>
    /// The offset is measured in a frame turned by the camera's yaw, so it is rotated back by the
    /// yaw before the camera moves.
    /// </summary>
    void ConstrainToBounds()
    {
        Vector3 offset = CalculateConstrainOffset();
        if (offset.magnitude > 0f)
            MoveCamera( Quaternion.Euler( 0 , mCam.transform.rotation.eulerAngles.y , 0) * offset);
    }

    /// <summary>
    /// Takes the viewport's bottom-left and top-right screen corners, turns them into ground
    /// points, reports the sea side, and returns how far the view must shift to stay inside the
    /// world corners.
    /// </summary>
    Vector3 CalculateConstrainOffset()
    {
        Vector3 minRect = new Vector3( mCam.rect.xMin * Screen.width, mCam.rect.yMin * Screen.height, 0f);
        Vector3 maxRect = new Vector3(mCam.rect.xMax * Screen.width, mCam.rect.yMax * Screen.height, 0f);
        minRect = mCam.ScreenToWorldPoint(minRect);
        maxRect = mCam.ScreenToWorldPoint(maxRect);

        ProjToYZeroPlane(ref minRect);
        ProjToYZeroPlane(ref maxRect);

        // 2D cross product in x/z of the sea line (start to end) and start-to-corner; its sign
        // gives the side of the line the bottom-left view corner is on, and zero or below asks for
        // sea music.
        float dist = ( seaEnd.position.x - seaStart.position.x ) * ( minRect.z - seaStart.position.z ) - 
            ( minRect.x - seaStart.position.x ) * ( seaEnd.position.z - seaStart.position.z );

        if( null != playSeaMusic )
            playSeaMusic( dist <= 0 );

        return ConstrainRect(minRect, maxRect, worldBottomLeft.position, worldTopRight.position);
    }

    /// <summary>
    /// Returns the x/z shift that moves the view rect back inside the area. If the view is wider or
    /// taller than the area, the area grows by the excess on both sides so the view can still move.
    /// Example: for area x 0..100, a view at −5..25 gets +5; a view 120 wide makes the area
    /// −20..120, so a view at −10..110 needs no shift.
    /// </summary>
    Vector3 ConstrainRect(Vector3 minRect, Vector3 maxRect, Vector3 minArea, Vector3 maxArea)
    {
        Vector3 constrained = Vector3.zero;

        float widthRect = maxRect.x - minRect.x;
        float heightRect = maxRect.z - minRect.z;

        float widthArea = maxArea.x - minArea.x;
        float heightArea = maxArea.z - minArea.z;

        if (widthRect > widthArea)
        {
            float dist = (widthRect - widthArea);
            minArea.x -= dist;
            maxArea.x += dist;
        }

        if (heightRect > heightArea)
        {
            float dist = (heightRect - heightArea);
            minArea.z -= dist;
            maxArea.z += dist;
        }

        if (minRect.x < minArea.x) constrained.x += minArea.x - minRect.x;
        if (maxRect.x > maxArea.x) constrained.x -= maxRect.x - maxArea.x;

        if (minRect.z < minArea.z) constrained.z += minArea.z - minRect.z;
        if (maxRect.z > maxArea.z) constrained.z -= maxRect.z - maxArea.z;

        return constrained;
    }

    /// <summary>
    /// Brings the point to height zero by shifting it forward along mForward by its old height,
    /// then turns it by minus the camera yaw so the view edges line up with the x and z axes.
    /// </summary>
    void ProjToYZeroPlane(ref Vector3 point)
    {
        float y = point.y;
        point.y = 0;
        point = point + mForward * y;
        point = Quaternion.Euler(0, -mCam.transform.rotation.eulerAngles.y, 0) * point;
    }

    void MoveCamera(Vector3 delta)
    {
        transform.position += delta;
    }

    /// <summary>
    /// Map cell under the screen centre; returns (0,0) when the ray hits nothing.
    /// </summary>
    public MapPos GetCenter()
    {
        MapPos pos = new MapPos();
        Vector3 center = new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0f);
        if (Physics.Raycast(mCam.ScreenPointToRay(center), out mHit, mRayDist, eventReceiverMask.value))
        {
            pos = WOEUtility.WorldPosToMapPos(mHit.point, ObjectType.OT_Building);
        }
        return pos;
    }

    /// <summary>
    /// Pans so the given building cell lands under the screen centre. The centre and the building's
    /// screen point are both raycast to the ground, and the camera moves by the horizontal
    /// difference, then is clamped, so a building near the edge may not end up centred.
    /// </summary>
    public void MoveToBuilding(MapPos pos)
    {
        Vector3 center = new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0f);
        Vector3 buildingPos = WOEUtility.MapPosToWorldPos(pos, ObjectType.OT_Building);
        Vector3 posScreen = mCam.WorldToScreenPoint( buildingPos );
        RaycastHit camPos;
        RaycastHit buildingPos1;
        Physics.Raycast(mCam.ScreenPointToRay(center), out camPos, mRayDist, eventReceiverMask.value);
        Physics.Raycast(mCam.ScreenPointToRay(posScreen), out buildingPos1 , mRayDist, eventReceiverMask.value);
        Vector3 delta =  buildingPos1.point - camPos.point;
        delta.y = 0;
        MoveCamera(delta);
        ConstrainToBounds();
    }

    /// <summary>
    /// Switches the active scene manager, calling Exit on the old one and Enter on the new one, and
    /// picks background music. Challenge, custom map and wonder modes choose a manager without
    /// changing the music already playing.
    /// </summary>
    public void SetGameMode( GameMode mode )
    {
        // The first switch into build mode only assigns the build manager and starts its music;
        // Enter is not called for it.
        if (null == mSceneManager && mode == GameMode.MODE_Build)
        {
            mSceneManager = mBuildSceneManager;
            CocMusicManager.instance.PlayBGM(BGMIndex.BGM_BUILD);
            return;
        }

        if( mSceneManager != null )
        {
            mSceneManager.Exit();
        }

        if( mode == GameMode.MODE_Build )
        {
            mSceneManager = mBuildSceneManager;
            CocMusicManager.instance.PlayBGM(BGMIndex.BGM_BUILD);
        }
        else if (mode == GameMode.MODE_Battle)
        {
            mSceneManager = mBattleSceneManager;
            CocMusicManager.instance.PlayBGM(BGMIndex.BGM_WAR);
        }
        else if (mode == GameMode.Mode_Challenge) {
            // Challenge reuses the battle scene manager.
            mSceneManager = mBattleSceneManager;
        }
        else if (mode == GameMode.MODE_Friend)
        {
            mSceneManager = mFriendSceneManager;
            CocMusicManager.instance.PlayBGM(BGMIndex.BGM_BUILD);
        }
        else if (mode == GameMode.MODE_Replay)
        {
            mSceneManager = mReplaySceneManager;
            CocMusicManager.instance.PlayBGM(BGMIndex.BGM_WAR);
        }
        else if (mode == GameMode.MODE_PVP_Battle)
        {
            mSceneManager = mPVPSceneManager;
            CocMusicManager.instance.PlayBGM(BGMIndex.BGM_WAR);
        }
        else if( mode == GameMode.Mode_CustomMap )
        {
            mSceneManager = mCustomMapSceneMgr;
        }
        else if( mode == GameMode.Mode_Wonder )
        {
            mSceneManager = mWonderSceneMgr;
        }
        mSceneManager.Enter();
    }

    /// <summary>
    /// Returns 8 / size: 1 at the default size, 2 at size 4, 0.5 at size 16.
    /// </summary>
    public float GetOrthographicSizeRatio()
    {
        return DEFAULT_SIZE / mCam.orthographicSize;
    }

    /// <summary>
    /// Called with true when the view corner is on or past the sea line; it runs on every bounds
    /// check, so it often repeats the same value.
    /// </summary>
    public PlaySeaMusicDelegate playSeaMusic;

    /// <summary>
    /// Starts a shake coroutine on each CameraShake below this object that is not already shaking;
    /// times is passed through unchanged.
    /// </summary>
    public void Shake(int times = -1)
    {
        if (mShakeArr != null)
        {
            foreach (CameraShake c in mShakeArr)
            {
                if (!c.isShaking)
                {
                    StartCoroutine(c.Shake(times));
                }
            }
        }
    }

    /// <summary>
    /// Pinch state: finger 0's values are written before finger 1 reads them in the same frame,
    /// since ProcessTouches visits touches by index.
    /// </summary>
    Vector3 mZoomStartPos;
    Vector3 mZoomEndPos;
    Vector3 mPreZoomStartPos;
    Vector3 mPreZoomEndPos;
    float mCurDis;
    float mPreDis;
    private bool mIgnoreOtherWhenDrag;
}

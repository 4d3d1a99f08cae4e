/*
 * Runs the in-game share panel. Opening the panel renders the Ground, Obstacles and Pop layers
 * offscreen through copies of the scene cameras. It shows the result as a thumbnail and writes it
 * as a PNG to a persistent path. The panel tweens between the open button's spot, at a collapsed
 * scale, and full size at the centre. The tween-finish callbacks compare the final scale to decide
 * whether to hide things. A share click passes the input text, and the screenshot path if the
 * checkbox is set, to ShareSDKDevParams.Share.
 */
using UnityEngine;
using System.Collections.Generic;
using cn.sharesdk.unity3d;
using Conf;

public class ShareSDKUIRoot : MonoBehaviour
{
    /// <summary>
    /// The thumbnail is 160 units high, the captured image is 480 pixels high, and the thumbnail
    /// frame is 10 units larger on each axis.
    /// </summary>
    const int kScreenshotThumbHeight = 160;
    const int kScreenshotMaxHeight = 480;
    const int kScreenshotBackgroundBorderWidth = 10;

    /// <summary>
    /// Static, so the path is built only once, by the first Awake. OnShareClick passes this path as
    /// the share image.
    /// </summary>
    public static string kLastScreenshotPath = null;

    public GameObject m_ShareMainRoot;
    public UIInput m_Input;
    public GameObject m_OpenShareBtn;
    public Transform m_TsfMainRootBackground;
    public UITexture m_ScreenshotTexture;
    public Transform m_ScreenshotBackground;
    public GameObject m_ScreenshotEnlargeBackground;
    public TweenScale m_TweenScreenshotRoot;
    public UICheckbox m_ChkBoxIncludeScreenshot;

    private TweenPosition mTweenPosition;
    private TweenScale mTweenScale;
    private Transform mTsfShareMainRoot;
    private Transform mTsfOpenShareBtn;
    /// <summary>
    /// The collapsed panel scale, which equals the open button's height relative to the background.
    /// </summary>
    private Vector3 mVecMinScale;

    private GameObject mGoScreenshotTexture;
    private Transform mTsfScreenshotTexture;

    private Transform mTsfScreenshotRoot;
    private Vector3 mVecScreenshotFinalScale;
    int mScreenshotMaxWidth;
    private Texture2D mScreenshotTex2D;

    void Awake()
    {
        sInstance = this;

        if(kLastScreenshotPath == null)
        {
            kLastScreenshotPath = Application.persistentDataPath  + "/u_screenshot.png";
        }

        // The panel starts hidden, and only the open button shows.
        m_ShareMainRoot.SetActive(false);

        mTweenPosition = m_ShareMainRoot.GetComponent<TweenPosition>();
        mTweenScale = m_ShareMainRoot.GetComponent<TweenScale>();
        mTsfShareMainRoot = m_ShareMainRoot.transform;
        mTsfOpenShareBtn = m_OpenShareBtn.transform;



        // Example: a button y-scale of 40 over a background y-scale of 400 gives 0.1, so the
        // collapsed panel matches the button's height.
        float minScale = mTsfOpenShareBtn.localScale.y / m_TsfMainRootBackground.localScale.y;
        mVecMinScale = new Vector3(minScale, minScale, 1);
        mGoScreenshotTexture = m_ScreenshotTexture.gameObject;
        mTsfScreenshotTexture = m_ScreenshotTexture.transform;

        mTsfScreenshotRoot = m_TweenScreenshotRoot.transform;
        float eScale = 3;
        // An enlarged screenshot grows to three times its thumbnail scale.
        mVecScreenshotFinalScale = new Vector3(eScale, eScale, 1);


        float screenRatio = (float)Screen.width / (float)Screen.height;
        // Example: at 1920x1080 the ratio is about 1.778. That gives a capture width of 853, a
        // thumbnail of about 284.4x160, and a frame of about 294.4x170.
        mScreenshotMaxWidth = Mathf.RoundToInt(screenRatio * kScreenshotMaxHeight);
        Vector3 thumbSize = new Vector3(screenRatio * kScreenshotThumbHeight, kScreenshotThumbHeight, 1);
        mTsfScreenshotTexture.localScale = thumbSize;
        m_ScreenshotBackground.localScale = new Vector3(thumbSize.x + kScreenshotBackgroundBorderWidth, thumbSize.y + kScreenshotBackgroundBorderWidth, 1);
    }

    void OnOpenShareClick()
    {
        LayerMask visibleLayers = (1 << LayerMask.NameToLayer("Ground"))
                                | (1 << LayerMask.NameToLayer("Obstacles"))
                                | (1 << LayerMask.NameToLayer("Pop"));
        Texture2D tex2D = TakeScreenshot(visibleLayers, mScreenshotMaxWidth, kScreenshotMaxHeight);
        // Destroys the previous capture before replacing it, so textures do not pile up across
        // openings.
        if(mScreenshotTex2D != null) Destroy(mScreenshotTex2D);
        mScreenshotTex2D = tex2D;
        m_ScreenshotTexture.mainTexture = tex2D;
        mGoScreenshotTexture.SetActive(true);

        // Overwrites the PNG on every opening, so the shared image path always refers to the
        // capture just shown.
        System.IO.File.WriteAllBytes(kLastScreenshotPath, tex2D.EncodeToPNG());
        m_OpenShareBtn.SetActive(false);
        m_ShareMainRoot.SetActive(true);
        // Grows the panel from the button's position and collapsed scale to the centre at full
        // size.
        mTweenPosition.from = mTsfOpenShareBtn.localPosition;
        mTweenPosition.to = Vector3.zero;
        mTweenScale.from = mVecMinScale;
        mTweenScale.to = Vector3.one;
        mTweenPosition.Reset();
        mTweenPosition.Play(true);
        mTweenScale.Reset();
        mTweenScale.Play(true);
    }

    void OpenShareAndTakeScreenshot(GameObject sender)
    {
        LayerMask visibleLayers = (1 << LayerMask.NameToLayer("Ground"))
                                | (1 << LayerMask.NameToLayer("Obstacles"))
                                | (1 << LayerMask.NameToLayer("Pop"));
        Texture2D tex2D = TakeScreenshot(visibleLayers, mScreenshotMaxWidth, kScreenshotMaxHeight);
        if(mScreenshotTex2D != null) Destroy(mScreenshotTex2D);
        mScreenshotTex2D = tex2D;
        m_ScreenshotTexture.mainTexture = tex2D;
        mGoScreenshotTexture.SetActive(true);

        System.IO.File.WriteAllBytes(kLastScreenshotPath, tex2D.EncodeToPNG());
        m_OpenShareBtn.SetActive(false);
        m_ShareMainRoot.SetActive(true);
        // Position goes from zero to zero, so this variant only scales up in place.
        mTweenPosition.from = Vector3.zero;
        mTweenPosition.to = Vector3.zero;
        mTweenScale.from = mVecMinScale;
        mTweenScale.to = Vector3.one;
        mTweenPosition.Reset();
        mTweenPosition.Play(true);
        mTweenScale.Reset();
        mTweenScale.Play(true);

        // The template's key is the clicked sender's GameObject name. It is filled with the
        // product name, the player's invitation code and the product link.
        m_Input.label.text = string.Format(LangMappingKeys.GetString(sender.name), PrefabAssets.Instance.productName, InvitationManager.Instance().my_invitationCode, PrefabAssets.Instance.productLink);
    }

    /// <summary>
    /// Reverses the opening tweens. TweenFinish hides the panel when the scale reaches the
    /// collapsed value.
    /// </summary>
    void OnCloseShareClick()
    {
        mTweenPosition.from = Vector3.zero;
        mTweenPosition.to = mTsfOpenShareBtn.localPosition;
        mTweenScale.from = Vector3.one;
        mTweenScale.to = mVecMinScale;
        mTweenPosition.Reset();
        mTweenPosition.Play(true);
        mTweenScale.Reset();
        mTweenScale.Play(true);
    }

    void TweenFinish(UITweener tweener)
    {
        // Only the closing tween ends at mVecMinScale, because opening ends at Vector3.one. So
        // this branch runs only after a close.
        if(mTsfShareMainRoot.localScale == mVecMinScale)
        {
            m_OpenShareBtn.SetActive(true);
            m_ShareMainRoot.SetActive(false);
            mGoScreenshotTexture.SetActive(false);
        }
    }

    void OnShareClick(cn.sharesdk.unity3d.PlatformType plat)
    {
        // Empty or null text shares nothing.
        if (m_Input.label.text != null && m_Input.label.text.Length > 0)
        {
            if(m_ChkBoxIncludeScreenshot.isChecked)
            {
                ShareSDKDevParams.Share(plat, m_Input.label.text, kLastScreenshotPath);
            }
            else
            {
                ShareSDKDevParams.Share(plat, m_Input.label.text, string.Empty);
            }
        }
    }

    void OnScreenshotTextureClick()
    {
        // When already enlarged, shrinks back from the current scale. The background stays visible
        // until OnScreenshotTextureTweenFinish sees scale one.
        if(m_ScreenshotEnlargeBackground.activeSelf)
        {
            m_TweenScreenshotRoot.from = mTsfScreenshotRoot.localScale;
            m_TweenScreenshotRoot.to = Vector3.one;
            m_TweenScreenshotRoot.Reset();
            m_TweenScreenshotRoot.Play(true);
        }
        else
        {
            m_ScreenshotEnlargeBackground.SetActive(true);
            m_TweenScreenshotRoot.from = Vector3.one;
            m_TweenScreenshotRoot.to = mVecScreenshotFinalScale;
            m_TweenScreenshotRoot.Reset();
            m_TweenScreenshotRoot.Play(true);
        }
    }

    void OnScreenshotTextureTweenFinish(UITweener tweener)
    {
        if(mTsfScreenshotRoot.localScale == Vector3.one)
        {
            m_ScreenshotEnlargeBackground.SetActive(false);
        }
    }

    /// <summary>
    /// Loading any scene other than "2dtest" collapses an enlarged screenshot and then closes the
    /// panel.
    /// </summary>
    void OnLevelWasLoaded(int level)
    {
        if(Application.loadedLevelName != "2dtest")
        {
            if(m_ScreenshotEnlargeBackground.activeSelf)
            {
                OnScreenshotTextureClick();
            }
            OnCloseShareClick();
        }
    }

    static Texture2D TakeScreenshot(LayerMask visibleLayers, int width, int height)
    {
        int lmask = visibleLayers;
        Camera[] sceneCameras = Camera.allCameras;
        List<Camera> renderCameras = new List<Camera>(sceneCameras.Length);
        for(int i = 0; i < sceneCameras.Length; ++i)
        {
            Camera cam = sceneCameras[i];
            // A camera is kept if its culling mask shares at least one bit with the wanted layers.
            // A camera that renders only UI layers is left out.
            if((cam.cullingMask & lmask) != 0)
            {
                renderCameras.Add(cam);
            }
        }

        // Sorts by ascending depth, so higher-depth cameras render later and draw over earlier
        // ones in the same texture.
        renderCameras.Sort(delegate(Camera cam1, Camera cam2)
        {
            return cam1.depth.CompareTo(cam2.depth);
        });


        // Create camera
        GameObject _cameraGameObject = new GameObject("__ScreenshotCameraContainer", typeof(Camera));
        Camera _camera = _cameraGameObject.GetComponent<Camera>();
        // Temporary render texture with a 16-bit depth buffer and 4x antialiasing. It is released
        // below.
        RenderTexture rt = RenderTexture.GetTemporary(width, height, 16, RenderTextureFormat.Default, RenderTextureReadWrite.Default, 4);

        for(int i = 0; i < renderCameras.Count; ++i)
        {
            // CopyFrom takes each source camera's settings, including its culling mask and clear
            // flags. Resetting targetTexture afterwards keeps rendering off screen.
            _camera.CopyFrom(renderCameras[i]);
            _camera.targetTexture = rt;
            _camera.Render();
        }

        // ReadPixels reads from the active render texture, so it must be set first and cleared
        // after reading.
        RenderTexture.active = rt;
        Texture2D screenShot = new Texture2D(width, height, TextureFormat.RGB24, false);
        screenShot.ReadPixels(new Rect(0, 0, width, height), 0, 0, false);

        // Apply uploads the read pixels so the texture can be displayed and encoded.
        screenShot.Apply();

        RenderTexture.active = null;
        RenderTexture.ReleaseTemporary(rt);
        // Destroy camera
        Destroy(_cameraGameObject);

        return screenShot;
    }

    private static ShareSDKUIRoot sInstance;
}

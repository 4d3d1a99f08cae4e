/*
 * Lets the player pick one payment option. Open creates the popup once. With zero or one options
 * it answers the handler at once. With more, it builds one PaySelect button per option inside a
 * UIGrid and stretches the background to fit. The handler is kept until a button's CLICK event
 * arrives. It is then called with that button's PayData, after the buttons are destroyed.
 * sInstance is set in Awake, so CreateUI must run before any instance method.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ChoosePayUI : MonoBehaviour
{
    public PaySelect SelectPrefab;
    public UIGrid PrefabRoot;
    public GameObject BtnClose;
    public GameObject Title;
    public Transform BG;
    public Transform Mask;

    /// <summary>
    /// Set only while buttons are shown; onSelectClickHandler nulls it before calling, so one popup
    /// yields at most one result.
    /// </summary>
    private deResult mResultHandler = null;
    private List<PaySelect> btnLists;
    /// <summary>
    /// Recorded in Awake; each InitComplex starts from it, so repeated opens do not keep growing
    /// the background.
    /// </summary>
    private Vector3 mBgBaseScale;

    public delegate void deResult( NordaNor.PayData result );

    static private ChoosePayUI sInstance = null;

    public static void CreateUI()
    {
        if( sInstance == null )
        {
            // Instantiating an active prefab runs its Awake, which assigns sInstance, so later
            // calls skip this block.
            var a = UnityEngine.Object.Instantiate( PrefabAssets.Instance.PrefabChoosePay ) as GameObject;
            // The popup takes the same parent as DalteRen's popupTips.
            var b = DalteRen.instance.popupTips.transform.parent;
            a.transform.SetParent( b );
            a.transform.localScale = Vector3.one;
            a.transform.localPosition = Vector3.zero;
        }
    }

    private void Awake()
    {
        sInstance = this;
        mBgBaseScale = BG.localScale;
        setVisible( false );
    }

	// Use this for initialization
	void Start ()
    {   
	}

    public void Clear()
    {
        if( btnLists != null )
        {
            foreach( var a in btnLists )
            {
                a.RemoveEventListener( PaySelectEvent.CLICK , onSelectClickHandler );
                a.Clear();
                GameObject.Destroy( a.gameObject );
            }
        }

        btnLists = new List<PaySelect>();

        setVisible( false );
    }

    static public void Open( deResult resultHandler , List<NordaNor.PayData> styles )
    {
        CreateUI();

        // A null list returns without calling the handler, an empty list reports null, and a
        // single option is returned directly with no UI.
        if( styles == null ) return;

        if( styles.Count <= 0 )
        {
            // 没平台
            resultHandler.Invoke( null );
            return;
        }

        if( styles.Count > 1 )
        {
            // 复杂的，需要摆按钮
            sInstance.InitComplex( resultHandler , styles );
        }
        else
        {
            // 只有一个平台
            resultHandler.Invoke( styles[0] );
        }
    }

    private void InitComplex( deResult resultHandler , List<NordaNor.PayData> styles )
    {
        Clear();

        if( styles == null || styles.Count <= 0 )
        {
            return;
        }

        if( styles.Count > 1 )
        {
            setVisible( true );

            // 复杂的，需要摆按钮
            foreach( var a in styles )
            {
                var b = UnityEngine.Object.Instantiate( SelectPrefab ) as PaySelect;
                b.init( a );
                b.AddEventListener( PaySelectEvent.CLICK , onSelectClickHandler );
                b.transform.parent = this.PrefabRoot.transform;
                b.transform.localScale = Vector3.one;
                b.transform.localPosition = Vector3.zero;
                btnLists.Add( b );
            }

            PrefabRoot.repositionNow = true;

            // 根据平台数，弹出窗口增加Y轴的长度
            var maxPerLine = PrefabRoot.maxPerLine;
            var lines = 0;
            if( btnLists.Count < 2 )
            {
                lines = 0;
            }
            else
            {
                // Example: maxPerLine 3 with 5 buttons gives ceil(4/3) = 2, so the background
                // grows by two cell heights; 3 buttons give ceil(2/3) = 1.
                lines = (int)Math.Ceiling( (float)( btnLists.Count - 1 ) / maxPerLine );
            }

            var _bgScale = mBgBaseScale;
            var h = PrefabRoot.cellHeight;
            _bgScale.y = _bgScale.y + h * lines;
            BG.localScale = _bgScale;

            var _prefabPos = PrefabRoot.transform.localPosition;
            // Shifts the grid left by half of maxPerLine-1 cells; with cellWidth 200 and
            // maxPerLine 3 it becomes -200.
            _prefabPos.x = -( PrefabRoot.cellWidth / 2 ) * ( maxPerLine - 1 );
            PrefabRoot.transform.localPosition = _prefabPos;

            // 保存回调函数
            mResultHandler = resultHandler;
        }
        else
        {
            resultHandler.Invoke( styles[0] );
        }
    }

    private void onSelectClickHandler( NewBaseEvent evt )
    {
        if( mResultHandler != null )
        {
            var h = mResultHandler;
            mResultHandler = null;

            // PayData is read before Clear, because Clear calls PaySelect.Clear, which nulls it.
            var b = ( evt.target as PaySelect ).PayData;
            Clear();
            h.Invoke( b );
        }
    }
    
    public void OnClickCloseHandler()
    {
        // Hides and destroys the buttons without calling the stored handler.
        Clear();
    }

    private void setVisible( bool b )
    {
        BtnClose.gameObject.SetActive( b );
        Title.gameObject.SetActive( b );
        Mask.gameObject.SetActive( b );

        PrefabRoot.gameObject.SetActive( b );
    }
}

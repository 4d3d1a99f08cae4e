/*
 * Popup for opening a union red packet. Open instantiates the prefab under the given root and Init
 * shows the open button for code 0, or the history button with an error text for -11. Clicking
 * open sends a request whose reply arrives through snsReceived. On success it plays particles,
 * shows the diamonds gained, updates the player's gems and after two seconds replaces itself with
 * the details popup. On failure it shows the error and stops listening.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


[ExecuteInEditMode]
public class UIPopOpenRedPacket : MonoBehaviour
{
    public UILabel txtDesc;
    public UILabel txtNickName;
    public UILabel txtDiamond;
    public UISprite sprDiamond;

    public UIButton btnOpen;
    public UIButton btnHistory;

    public ParticleSystem particle;

    private GetUnionRedPacketEvent.UnionRedPacketRecvData mData;

    public static void Open(Transform root, GetUnionRedPacketEvent.UnionRedPacketRecvData data)
    {
        UIPopOpenRedPacket pfb = PrefabAssets.Instance.pfbPopOpenRedPacket;
        var go = GameObject.Instantiate(pfb);

        go.transform.SetParent(root);
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;

        // Init runs synchronously inside Open, so it always finishes before Start registers the
        // listener.
        go.Init(data);
    }

    void Init(GetUnionRedPacketEvent.UnionRedPacketRecvData data)
    {
        mData = data;
        HideButtons();
        txtDesc.text = mData.redpack.desc;
        txtNickName.text = data.redpack.owner_nickname;

        // Codes other than 0 and -11 show neither button, leaving only the texts.
        if (mData.code == 0)
        {
            btnOpen.gameObject.SetActive(true);
        }
        else if (mData.code == -11)
        {
            btnHistory.gameObject.SetActive(true);
            txtDesc.text = GetUnionRedPacketEvent.GetError(mData.code);
        }

        if (particle != null)
        {
            particle.Stop();
        }
    }


    /// <summary>
    /// Also hides the diamond row, which is the label's parent, until a successful open reveals it.
    /// </summary>
    private void HideButtons()
    {
        btnOpen.gameObject.SetActive(false);
        btnHistory.gameObject.SetActive(false);

        var dObj = txtDiamond.transform.parent.gameObject;
        dObj.SetActive(false);
    }

    /// <summary>
    /// 关闭
    /// </summary>
    public void OnClosedClick()
    {
        this.gameObject.SetActive(false);
        GameObject.Destroy(this.gameObject);
    }

    /// <summary>
    /// 历史
    /// </summary>
    public void OnHistoryClick()
    {
        // The details popup opens under the shop UI's parent using the data from the initial open,
        // not a fresh reply.
        Transform uiRoot = CocGameManager.instance.ShopUI.transform.parent;
        UIPopRedPacketDetails.Open(uiRoot, mData);
        OnClosedClick();
    }

    /// <summary>
    /// 打开
    /// </summary>
    public void OnOpenClick()
    {
        SnsGameManager.instance.SendGetUnionRedPacket(mData.redpack.redpack_id);
    }

    private void Start()
    {
        NSSnsProxy.SnsReceived dlg = new NSSnsProxy.SnsReceived(snsReceived);
        NSSnsProxy.Instance.addListener(dlg, true);
    }

    /// <summary>
    /// Removes the listener only if the proxy still exists, so destruction never touches a missing
    /// proxy.
    /// </summary>
    void OnDestroy()
    {
        if (NSSnsProxy.IsCreated)
        {
            NSSnsProxy.Instance.removeListener(this);
        }
    }


    /// <summary>
    /// Returns true for every event. Only GetUnionRedPacketEvent is handled here, and it is marked
    /// done.
    /// </summary>
    public bool snsReceived(object evt)
    {
        if (evt is GetUnionRedPacketEvent)
        {
            var ev = evt as GetUnionRedPacketEvent;
            var tData = ev.Data;
            ev.IsDone = true;

            btnOpen.gameObject.SetActive(false);

            if (tData.code == 0)
            {
                if (particle != null)
                {
                    particle.Play();
                }

                // The gain is the reply's gem total minus the current one, for example 150 - 100 =
                // 50. It must be read before InitGem overwrites the player's gems.
                int diamonds = tData.gem - PlayerManager.instance.Player.GetGem();
                var dObj = txtDiamond.transform.parent.gameObject;
                dObj.SetActive(true);
                txtDiamond.text = diamonds.ToString();

                var right = CocUIUtility.GetWidgetRightPos(txtDiamond);
                var pos = sprDiamond.transform.localPosition;
                pos.x = right;
                sprDiamond.transform.localPosition = pos;

                PlayerManager.instance.Player.InitGem(tData.gem);

                StartCoroutine(gotoDetail(tData));
                return true;
            }

            // On failure the popup stays open showing the error and stops listening, so later
            // replies are ignored.
            txtDesc.text = GetUnionRedPacketEvent.GetError(tData.code);

            if (NSSnsProxy.IsCreated)
            {
                NSSnsProxy.Instance.removeListener(this);
            }
        }

        return true;
    }

    /// <summary>
    /// The delay leaves the particles and the amount visible before the details popup opens under
    /// the same parent and this one is destroyed.
    /// </summary>
    IEnumerator gotoDetail(GetUnionRedPacketEvent.UnionRedPacketRecvData tDt)
    {
        yield return new WaitForSeconds(2f);
        Transform uiRoot = transform.parent;
        UIPopRedPacketDetails.Open(uiRoot, tDt);
        OnClosedClick();
    }
}

/*
 * Lets the player send troops to a union member's castle during union war. Init stores the member
 * data, loads the union war configuration, shows the panel and builds a card for each military
 * soldier type the configuration allows. A card click checks the member's remaining capacity and
 * queues a send event. On an error reply the card's soldier is restored. On success the member
 * data takes the server's castle soldiers and notifies listeners. OnCloseClick only hides the
 * panel, and the next Init rebuilds the cards.
 */
using UnityEngine;
using System.Collections.Generic;
using Conf;
using EWarData;

namespace EWar
{
    public class EWarSendSoldierController : MonoBehaviour
    {
        public UIGrid cardGrid;
        public EWarSoldierCard pfbSoldierCard;

        List<EWarSoldierCard> mSoldierCards;
        EWarData.EWarMemberData mData;
        EWarConfManager.EWarUnionConf mCfg;

        /// <summary>
        /// Set by Init and cleared by OnCloseClick; IsOpen exposes it.
        /// </summary>
        bool mIsOpen;

        public bool IsOpen { get { return mIsOpen; } }

        void Start()
        {
            if (!Application.isPlaying) return;

            pfbSoldierCard.gameObject.SetActive(false);
        }
        public void Init(EWarData.EWarMemberData memDt)
        {

            mIsOpen = true;
            mData = memDt;
            mCfg = BaseConf<EWarConfManager>.Instance.Data;
            this.gameObject.SetActive(true);
            InitCards();
            SnsGameManager.instance.BindAllSendData();
        }

        public void OnCloseClick()
        {
            mIsOpen = false;
            this.gameObject.SetActive(false);
        }

        // Update is called once per frame
        void Update()
        {
        }

        void InitCards()
        {
            var pdt = PlayerManager.instance.Player;
            var soldier_map = WOECamera.instance.buildSceneManager.GetMilitary();
            // ClearCards creates the list on the first call; on later calls it destroys the
            // previous cards.
            ClearCards();

            foreach (var sdr in soldier_map)
            {
                // Only the first union war config entry decides which soldier types get a card.
                if (!mCfg.cnf_union_war[0].IsValidType(sdr.Key))
                {
                    continue;
                }
                var lv = pdt.GetSoldierLevel(sdr.Key);
                EWarSoldierCard card = GameObject.Instantiate(pfbSoldierCard) as EWarSoldierCard;
                card.transform.SetParent(pfbSoldierCard.transform.parent);
                card.gameObject.SetActive(true);
                card.transform.localPosition = Vector3.zero;
                card.transform.localScale = Vector3.one;
                // OnCardClick is handed to each card, and its false return rejects a send.
                card.Init(sdr.Key, lv, (int)sdr.Value, OnCardClick);
                mSoldierCards.Add(card);
            }
            cardGrid.repositionNow = true;
        }

        void ClearCards()
        {
            if (mSoldierCards == null)
            {
                mSoldierCards = new List<EWarSoldierCard>();
                return;
            }
            foreach (var card in mSoldierCards)
            {
                GameObject.Destroy(card.gameObject);
            }
            mSoldierCards.Clear();
        }

        bool OnCardClick(WOEObjectID aid, int lv, int num)
        {
            var data = BaseConf<AvatarConfManager>.Instance.GetConf(aid);
            // Rejects a send that would overflow the member's capacity. For example, housing 5
            // with 28 used of 30 gives 33 and is refused; a send that reaches exactly 30 is
            // allowed.
            if (data.housingSpace + mData.SoldierCapacity > mData.total_vol)
            {
                return false;
            }

            var army = new EWarData.EWarArmy();
            army.avatar_id = (int)aid;
            army.level = lv;
            army.num = num;
            
            var ev = new EWarSendSoldierEvent();
            // The army is serialised into JSON data for the event.
            var json_hashtable = SgJson.JsonDataReflector.Instance.getJsonDataFromObject(army);

            // The soldier id travels with the event so a failure reply can find the matching card.
            ev.SetSoldierArgs(mData.uid, json_hashtable,aid);
            ev.SetSnsDlg(OnSendSoldierReceived);

            NSSnsProxy.Instance.addToSendQueue(ev);
            return true;
        }

        void OnSendSoldierReceived(NSSnsEvent evt)
        {
            var ev = evt as EWarSendSoldierEvent;
            if (ev == null) return;
            var dt = ev.Data;
            if (dt.code != 0)
            {
                DalteRen.instance.PopupUnkowError(dt.code);
                RestoreSoldier(ev.SoldierID);
                return;
            }
            
            // The server's castle soldier list replaces the member's copy before listeners are
            // notified.
            mData.CopyCastleSoldiers(dt.castle_soldiers);
            mData.NotifyChanged();
        }

        void RestoreSoldier(WOEObjectID aid)
        {
            foreach(var card in mSoldierCards)
            {
                if(aid == card.SoldierID)
                {
                    card.RestoreSoldier();
                    // Only the first card with a matching id is restored.
                    break;
                }
            }
        }
    }
}

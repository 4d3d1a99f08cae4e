/*
 * Holds the item upload event and three training-queue events. SetItemEvent sends each item whose
 * isDirty counter is positive, with its id and last purchase time, then marks it sent.
 * GetTrainingQueueEvent reads the training queue from the reply, PurchaseTrainAccelerateEvent
 * requests a speed-up of a chosen type and reads the remaining gems and accelerate data back, and
 * UploadTrainingQueueEvent sends a queue's start time and lists.
 */
using UnityEngine;
using System.Collections;
using System;
using Conf;
using SgJson;

public class SetItemEvent : NSSnsEvent
{
    private string api_name = "item.setItems";

    public SetItemEvent()
    {
    }

    public override void encode()
    {
        base.encode();
    }

    public override void decode()
    {
        base.decode();
    }

    public bool setData()
    {
        bool bRet = false;
        addJsonData("api_name", api_name);
        for (int i = 0; i < PlayerManager.instance.items.Count; ++i)
        {
            WOEItemConf cItem = PlayerManager.instance.items[i];
            // Zero or negative means nothing to send; sent items are set to -1, so they stay
            // skipped until something raises the counter again.
            if (cItem.isDirty <= 0)
                continue;
            
            Hashtable ht = new Hashtable();
            ht["id"] = (int)cItem.objectID;
            ht["last_buy_time"] = cItem.lastBuyTime;
            
            addJsonDataArray("item_list", ht);
            cItem.isDirty = -1;

            bRet = true;
        }
        
        return bRet;
    }

    public void getData()
    {
    }
}



namespace Sns
{
    public class GetTrainingQueueEvent : NSSnsEvent
    {
        const string api_name = "train.getTrainingQueue";

        public GetTrainingQueueEvent()
        {
        }

        public override void encode()
        {
            base.encode();
        }

        public override void decode()
        {
            base.decode();
        }

        CocData.IntegratedTrainingData mData = null;
        public CocData.IntegratedTrainingData TrainingData
        {
            get
            {
                // Built from RecvData on first access and then cached, so later reads return the
                // same object.
                if (null == mData)
                    mData = JsonDataReflector.Instance.getCustomObjectFromJsonData<CocData.IntegratedTrainingData>(this.RecvData);
                return mData;
            }
        }
    }

    
    public class PurchaseTrainAccelerateEvent : NSSnsEvent
    {
        const string api_name = "train.accTrainingQueue";

        public PurchaseTrainAccelerateEvent()
        {
        }

        public override void encode()
        {
            base.encode();
            // The API name is added during encode, after the base step, rather than in SetData.
            addJsonData("api_name", api_name);
        }

        public override void decode()
        {
            base.decode();
        }

        public void SetData(int type)
        {
            addJsonData("type", type);
        }

        public int LeftGem
        {
            get
            {
                // Falls back to the player's current gem count when the reply has no gem entry.
                int left = PlayerManager.instance.Player.GetGem();

                if (RecvData.ContainsKey("gem"))
                    left = Convert.ToInt32(RecvData["gem"]);
                return left;
            }
        }

        public AccelerateData Data
        {
            get
            {
                AccelerateData dt = null;
                
                // Parsed again on every access from the reply's item sub-table; nothing is cached.
                dt = JsonDataReflector.Instance.getCustomObjectFromJsonData<AccelerateData>(RecvData["item"] as Hashtable);
                return dt;
            }
        }
    }

    public class UploadTrainingQueueEvent : NSSnsEvent
    {
        const string api_name = "train.updateTrainingQueue";

        public UploadTrainingQueueEvent()
        {
        }

        public override void encode()
        {
            base.encode();
        }

        public override void decode()
        {
            base.decode();
        }

        public void SetDatas(CocData.IntegratedTrainingData dt)
        {
            // The start time is truncated to int before sending.
            int ts = (int)dt.trainStartTime;
            addJsonData("train_start_time", ts);
            ArrayList train_list = JsonDataReflector.Instance.getArrayFromGenericObject(dt.trainList);
            addJsonData("train_list", train_list);

            // The same variable is reused for the completed list, sent as train_complete_list.
            train_list = JsonDataReflector.Instance.getArrayFromGenericObject(dt.completeTrainList);
            addJsonData("train_complete_list", train_list);
        }
    }
}

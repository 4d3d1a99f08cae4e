/*
 * Shows resource update status on an NGUI label. On Awake it subscribes to the four update message
 * names, and each of those messages writes its body's text into txtMsg. OnDestroy removes the
 * subscriptions, so a destroyed view no longer receives them.
 */
using System.Collections.Generic;
using UnityEngine;
using LuaFramework;

namespace IxleRia
{
    /// <summary>
    /// 资源提取的view界面
    /// </summary>
    public class ResExtractView : View
    {
        public UILabel txtMsg;
        static Dictionary<string, int> kp;

        List<string> cMsgLst = new List<string>() {
             NotiConst.UPDATE_MESSAGE//更新消息
             ,NotiConst.UPDATE_EXTRACT//UPDATE_EXTRACT 提取资源
             ,NotiConst.UPDATE_DOWNLOAD//UPDATE_DOWNLOAD 更新下载
             ,NotiConst.UPDATE_PROGRESS //更新进度条
         };

        void Awake()
        {
            // Clearing any earlier registration for these names first means this view ends up
            // subscribed only once.
            base.RemoveMessage(this, cMsgLst);
            base.RegisterMessage(this, cMsgLst);
        }

        void OnDestroy()
        {
            base.RemoveMessage(this, cMsgLst);
        }
        public override void OnMessage(IMessage msg)
        {
            switch (msg.Name)
            {
                case NotiConst.UPDATE_MESSAGE://更新消息
                    // All four cases show the body the same way; senders must always supply a
                    // non-null body, because calling ToString on null throws.
                    this.UpdateMessage(msg.Body.ToString());
                    break;
                case NotiConst.UPDATE_EXTRACT://UPDATE_EXTRACT 提取资源 
                    this.UpdateMessage(msg.Body.ToString());
                    break;
                case NotiConst.UPDATE_DOWNLOAD://UPDATE_DOWNLOAD 更新下载
                    this.UpdateMessage(msg.Body.ToString());
                    break;
                case NotiConst.UPDATE_PROGRESS://更新进度条
                    this.UpdateMessage(msg.Body.ToString());
                    break;
            }
        }

        /// <summary>
        /// 更新消息
        /// </summary>
        /// <param name="msg"></param>
        void UpdateMessage(string msg)
        {
            // txtMsg must be assigned before the first update message arrives, or this line
            // throws.
            this.txtMsg.text = msg;
        }
    }
}

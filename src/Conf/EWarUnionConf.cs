/*
 * Loads the union war tables, permissions and war settings, under one combined key and reflects
 * the decoded JSON directly into an EWarUnionConf. PermissionConf and WarConf hold some fields as
 * JSON array text. They decode that text into lists on first use and keep the result. Only the
 * first row of each table is read: DefaultConf uses cnf_union_war[0] and HasSignupPermission uses
 * cnf_union_permission[0]. Both therefore need ParseServerConf to have run with non-empty tables.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using SgJson;
using System.Collections;

namespace Conf
{
    public class EWarConfManager : BaseConf<EWarConfManager>
    {
        public class PermissionConf
        {
            List<int> mPermissions;
            public string union_war_signup = string.Empty;
            public List<int> Permissions
            {
                get
                {
                    // Decoded from union_war_signup on the first read and cached, so later changes
                    // to the string are ignored.
                    if (mPermissions == null)
                    {
                        var tmp = NSSnsProxy.Instance.jsonDecode(union_war_signup) as ArrayList;
                        mPermissions = JsonDataReflector.Instance.getCustomGenericObjectFromArray<List<int>>(tmp);
                    }
                    return mPermissions;
                }
            }
        }

        public class WarConf
        {
            public string grade_target = string.Empty;
            public string calendar = string.Empty;
            public int signup_min_member;
            public int signup_min_act_member;
            public string soldier_types = string.Empty;
            public string house_level_names = string.Empty;
            List<int> mTypes;
            List<string> mHouseNames;

            /// <summary>
            /// Checks whether the id's integer value appears in the soldier_types list, which is
            /// decoded and cached on the first call.
            /// </summary>
            public bool IsValidType(WOEObjectID aid)
            {
                if (mTypes == null)
                {
                    ArrayList src = NSSnsProxy.Instance.jsonDecode(soldier_types) as ArrayList;
                    mTypes = JsonDataReflector.Instance.getCustomGenericObjectFromArray<List<int>>(src);
                }
                int iId = (int)aid;
                int fIndex = mTypes.IndexOf(iId);
                if (fIndex != -1)
                    return true;
                return false;
            }

            public string GetHouseName(int lv)
            {
                if (mHouseNames == null)
                {
                    ArrayList src = NSSnsProxy.Instance.jsonDecode(house_level_names) as ArrayList;
                    mHouseNames = JsonDataReflector.Instance.getCustomGenericObjectFromArray<List<string>>(src);
                }
                // An out-of-range level is clamped to the ends of the list. With three names,
                // level 7 reads index 2 and level -1 reads index 0.
                lv = Mathf.Clamp(lv, 0, mHouseNames.Count - 1);
                return mHouseNames[lv];
            }
        }

        public class EWarUnionConf
        {
            public List<PermissionConf> cnf_union_permission;
            public List<WarConf> cnf_union_war;
        }

        const string CFG_KEY = "cnf_union_permission-cnf_union_war";
        EWarUnionConf mCfg;

        public WarConf DefaultConf { get { return Data.cnf_union_war[0]; } }

        public EWarUnionConf Data { get { return mCfg; } }

        /// <summary>
        /// job is matched as an integer against the decoded signup list of the first permission
        /// row; the result is true only if it is present.
        /// </summary>
        public bool HasSignupPermission(int job)
        {
            var permission = mCfg.cnf_union_permission[0].Permissions;
            int count = permission.IndexOf(job);
            return count == -1 ? false : true;
        }

        public override void LoadAssets(MonoBehaviour mono, Action dlg)
        {
            mDlg = dlg;
            LoadAssetsWithKey(mono, ConfKeysManager.Instance.IsAssetNeedUpdata, ConfKeysManager.Instance.GetUrl, CFG_KEY);
        }

        protected override void ParseServerConf(byte[] bts)
        {
            string str = NSSnsProxy.Instance.DecompressBytes(bts);
            Hashtable hs = NSSnsProxy.Instance.jsonDecode(str) as Hashtable;

            // The whole decoded table is reflected in one step, so each top-level key must match a
            // field name of EWarUnionConf to be filled.
            mCfg = JsonDataReflector.Instance.getCustomObjectFromJsonData<EWarUnionConf>(hs);
        }
    }
}

/*
 * Intro settings for a tutorial. A mixed intro builds a separate argument table for each category
 * from the shared factor fields; a non-mixed intro returns the base Args.
 */
using System.Collections.Generic;
using Conf;
using System.Collections;

namespace WoeTut
{
    public class WoeTutIntroConf : ATutConf
    {
        public string id = string.Empty;

        private bool mMixed = false;
        public bool Mixed
        {
            get
            {
                return mMixed;
            }
            set
            {
                mMixed = value;
            }
        }

        private Dictionary<string, Hashtable> mDictArgs = null;
        /// <summary>
        /// Each category's table is built once and cached, including the empty table for a category
        /// that is neither Build nor Upgrade.
        /// </summary>
        public Hashtable CategoryArgs(string category)
        {
            if (!mMixed)
            {
                return Args;
            }
            if (null == mDictArgs)
            {
                mDictArgs = new Dictionary<string, Hashtable>();
            }
            if (mDictArgs.ContainsKey(category))
            {
                return mDictArgs[category];
            }

            Hashtable ht = new Hashtable();
            if (category == TutCategory.Build.ToString())
            {
                ht.Add("factor_1", factor_1);
                ht.Add("factor_2", factor_2);
            }
            else if (category == TutCategory.Upgrade.ToString())
            {
                // Upgrade renames factor_3, factor_4 and factor_5 to keys factor_1, factor_2 and
                // factor_3, so readers use the same keys for both categories.
                ht.Add("factor_1", factor_3);
                ht.Add("factor_2", factor_4);
                ht.Add("factor_3", factor_5);
            }

            mDictArgs.Add(category, ht);
            return ht;
        }
    }

}

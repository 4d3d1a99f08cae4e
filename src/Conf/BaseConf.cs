/*
 * Gives each config manager a lazily created singleton on top of AConf's loading pipeline, plus a
 * helper that groups JSON rows into a list of configs by a key field. Each closed type BaseConf<T>
 * has its own static instance and lock, so managers never share one.
 */
using UnityEngine;
using System.Collections;
using SgJson;
using DalsaVan;
using System;

namespace Conf
{
    /// <summary>
    /// BaseConf
    /// </summary>
    public class BaseConf<T> : AConf where T : class
    {

        #region Instance
        private static readonly object sync = new object();
        private static T sInstance = null;
        public static T Instance
        {
            get
            {
                if (BaseConf<T>.sInstance == null)
                {
                    lock (BaseConf<T>.sync)
                    {
                        if (BaseConf<T>.sInstance == null)
                        {
                            // Passing true lets T keep a non-public constructor. The
                            // double-checked lock creates at most one instance per T.
                            BaseConf<T>.sInstance = System.Activator.CreateInstance(typeof(T), true) as T;
                        }
                    }
                }
                return BaseConf<T>.sInstance;
            }
        }
        #endregion


        #region CopyCombatToConfList<TT, U>(List<TT> cnfs, ArrayList srcArr, string tgtKey, OnCheckConf dlg) where TT : class
        /// <summary>
        /// Copies the combat to conf list.
        /// </summary>
        /// <param name="cnfs">Config.</param>
        /// <param name="srcArr">Source arr.</param>
        /// <param name="tgtKey">Target key.</param>
        /// <param name="dlg">Dlg.</param>
        /// <typeparam name="TT">The 1st type parameter.</typeparam>
        /// <typeparam name="U">The 2nd type parameter.</typeparam>
        protected void CopyCombatDataToConfList<TT, U>(System.Collections.Generic.List<TT> cnfs, ArrayList srcArr, string tgtKey, OnCheckConf dlg) where TT : class
        {
            // dlg pulls the key value out of the row. An existing conf whose tgtKey field equals
            // it is reused, otherwise a new TT is appended, and then the row is copied in with U
            // as the list element type.
            System.Type tp = typeof(U);
            foreach (Hashtable hs in srcArr)
            {
                object inst = dlg(hs, tgtKey);
                TT conf = GetConf<TT>(cnfs, tgtKey, inst);
                if (conf == null)
                {
                    conf = System.Activator.CreateInstance<TT>();
                    cnfs.Add(conf);
                }
                CopyCombatDataToObject(hs, conf, tp);
            }
        }
        #endregion

        #region GetConf<TT>(List<TT> srcLst, string tgtKey, object keyInst) where TT : class
        /// <summary>
        /// Gets the conf.
        /// </summary>
        /// <returns>The conf.</returns>
        /// <param name="srcLst">Source lst.</param>
        /// <param name="tgtKey">Target key.</param>
        /// <param name="keyInst">Key inst.</param>
        /// <typeparam name="TT">The 1st type parameter.</typeparam>
        private TT GetConf<TT>(System.Collections.Generic.List<TT> srcLst, string tgtKey, object keyInst) where TT : class
        {
            foreach (TT tt in srcLst)
            {
                // tgtKey must name a public field of TT. Matching uses keyInst.Equals, so a boxed
                // int key matches an int field but not a string holding the same digits.
                object obj = tt.GetType().GetField(tgtKey).GetValue(tt);
                if (keyInst.Equals(obj))
                {
                    return tt;
                }
            }
            return null;
        }
        #endregion

        #region OnCheckConf
        /// <summary>
        /// Returns the key value of a row for the named field.
        /// </summary>
        protected delegate object OnCheckConf(Hashtable hs, string tgtKey);
        #endregion
    }
}

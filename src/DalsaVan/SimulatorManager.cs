/*
 * Runs registered ASimulator objects each frame in ascending Order, but only between calls to Run
 * and Stop. Each simulator type is registered at most once, keyed by the type's full name. A
 * simulator that sets Active to false is skipped and then removed, one per frame. The manager is a
 * lazily created singleton on its own GameObject, and that object survives scene loads.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace DalsaVan
{
    public abstract class ASimulator
    {
        /// <summary>
        /// 排序启动东作
        /// </summary>
        private int mOrder;

        /// <summary>
        /// 激活标示
        /// </summary>
        private bool mActive;

        public bool Active { get { return mActive; } set { mActive = value; } }
        /// <summary>
        /// The list is sorted only when a simulator is added, so change Order before registering; a
        /// later change does not reorder the list.
        /// </summary>
        public int Order { get { return mOrder; } set { mOrder = value; } }

        /// <summary>
        /// 当SimulatorManager的调度下运行
        /// </summary>
        public abstract void Update();
    }

    public sealed class SimulatorManager : MonoBehaviour
    {
        #region singleton
        private static SimulatorManager sInstance = null;
        public static SimulatorManager Instance
        {
            get
            {
                if (null == sInstance)
                {
                    GameObject go = new GameObject();
                    sInstance = go.AddComponent<SimulatorManager>();
                    // Sets the host GameObject's name to "_SimulatorManager".
                    sInstance.name = "_" + typeof(SimulatorManager).Name;
                    // Creates mSimulators, which every other member needs, so it must run before
                    // the instance is returned.
                    sInstance.Init();
                    DontDestroyOnLoad(sInstance.gameObject);
                }
                return sInstance;
            }
        }
        public static bool IsCreated
        {
            get { return null != sInstance ? true : false; }
        }
        #endregion

        /// <summary>
        /// 是否工作
        /// </summary>
        private bool mIsRunning;

        /// <summary>
        /// 按照优先顺序排序的集合
        /// </summary>
        private List<ASimulator> mSimulators;

        /// <summary>
        /// 增加启动器
        /// </summary>
        /// <typeparam name="T">需要启动器的类型</typeparam>
        /// <returns>被设置的启动器</returns>
        public T AddSimulator<T>() where T : ASimulator
        {
            string sName = typeof(T).FullName;
            // Creates the instance from typeof(T) directly, so types from any assembly are found.
            ASimulator tmpSlt = GetSimulator(sName);
            if (tmpSlt == null)
            {
                tmpSlt = Activator.CreateInstance(typeof(T)) as ASimulator;
                tmpSlt.Active = true;
                SetSimulator(tmpSlt);
            }
            return tmpSlt as T;
        }

        /// <summary>
        /// 增加启动器
        /// </summary>
        /// <param name="sName">需要启动器的类名</param>
        /// <returns>被设置的启动器</returns>
        public ASimulator AddSimulator(string sName)
        {
            //检查已经添加的过。
            ASimulator tmpSlt = GetSimulator(sName);
            if (tmpSlt == null)
            {
                // Without an assembly-qualified name, Type.GetType only searches the calling
                // assembly and mscorlib. A null result makes Activator.CreateInstance throw.
                Type type = Type.GetType(sName);
                tmpSlt = Activator.CreateInstance(type) as ASimulator;
                // New simulators start active; BaleFireSimulator can turn itself off later from
                // its config.
                tmpSlt.Active = true;
                //加入当前启动器的集合
                mSimulators.Add(tmpSlt);
                // List.Sort is not stable, so simulators with equal Order can run in any relative
                // order.
                mSimulators.Sort(SimulatorComparer);
            }
            return tmpSlt;
        }

        /// <summary>
        /// 设置一个启动器
        /// </summary>
        /// <param name="slt">被设置的启动器</param>
        public void SetSimulator(ASimulator slt)
        {
            // If a simulator of the same type is already registered, slt is ignored; its Active
            // flag is left unchanged, unlike AddSimulator.
            string sName = slt.GetType().FullName;
            ASimulator tmpSlt = GetSimulator(sName);
            if (tmpSlt == null)
            {
                mSimulators.Add(slt);
                mSimulators.Sort(SimulatorComparer);
            }
        }

        /// <summary>
        /// 移除启动器
        /// </summary>
        /// <param name="sName">需要移除启动器的类名</param>
        /// <returns>是否成功</returns>
        public bool RemoveSimulator(string sName)
        {
            ASimulator tmpSlt = GetSimulator(sName);
            return RemoveSimulator(tmpSlt);
        }

        /// <summary>
        /// 移除启动器 
        /// </summary>
        /// <param name="slt">需要移除的启动器</param>
        /// <returns>是否成功</returns>
        public bool RemoveSimulator(ASimulator slt)
        {
            // Returns false when slt is null or not registered.
            return mSimulators.Remove(slt);
        }

        /// <summary>
        /// 运行
        /// </summary>
        public void Run()
        {
            // mIsRunning starts false, so no simulator updates until Run is called.
            mIsRunning = true;
        }
        /// <summary>
        /// 停止
        /// </summary>
        public void Stop()
        {
            mIsRunning = false;
        }

        #region inner method
        void Update()
        {
            if (!mIsRunning)
                return;

            if (null == mSimulators)
                return;

            // Removes one inactive simulator per frame; three inactive ones take three frames, and
            // the loop below skips them in the meantime.
            AutoRemovedSimulator();
            for (int index = 0; index < mSimulators.Count; index++)
            {
                if (!mSimulators[index].Active)
                    continue;

                mSimulators[index].Update();
            }
        }
        /// <summary>
        /// 移除第一个未激活的启动器
        /// </summary>
        private void AutoRemovedSimulator()
        {
            int tmpI = -1;
            for (int index = 0; index < mSimulators.Count; index++)
            {
                if (!mSimulators[index].Active)
                {
                    tmpI = index;
                    break;
                }
            }
            if (-1 != tmpI)
            {
                mSimulators.RemoveAt(tmpI);
            }
        }

        private ASimulator GetSimulator(string sName)
        {
            foreach (ASimulator item in mSimulators)
            {
                string sKeyName = item.GetType().FullName;
                if (sKeyName == sName)
                {
                    return item;
                }
            }
            return null;
        }
        private void Init()
        {
            mSimulators = new List<ASimulator>();
        }
        private int SimulatorComparer(ASimulator one, ASimulator two)
        {
            // Ascending Order; for example, Order 1 runs before Order 5 because 1 - 5 is negative.
            return one.Order - two.Order;
        }
        #endregion
    }
}

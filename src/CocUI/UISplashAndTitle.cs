/*
 * Keeps one splash-and-title UI alive across scene loads. Open instantiates the prefab from
 * Resources only when no instance is recorded. Awake records the new object and marks it
 * DontDestroyOnLoad, and OnDestroy clears the record. Close destroys the recorded object.
 */
using UnityEngine;

namespace CocUI
{
    /// <summary>
    /// 开启游戏时候出现的UI
    /// </summary>
    public class UISplashAndTitle : MonoBehaviour
    {
        /// <summary>
        /// 资源名称
        /// </summary>
        private const string cResName = "UISplashAndTitle";
        /// <summary>
        /// 该节点本身，也用来判定是否已经实例化
        /// </summary>
        private static GameObject sInstance = null;

        /// <summary>
        /// 在开始阶段不再销毁
        /// </summary>
        void Awake()
        {
            sInstance = this.gameObject;
            DontDestroyOnLoad(sInstance);
        }

        void OnDestroy()
        {
            sInstance = null;
        }

        /// <summary>
        /// 打开
        /// </summary>
        public static void Open()
        {
            if (null != sInstance)
            {
                return;
            }
            // Awake runs during Instantiate for an active prefab, so sInstance is already set when
            // this call returns.
            GameObject res = Resources.Load(cResName, typeof(GameObject)) as GameObject;
            GameObject.Instantiate(res);
        }

        /// <summary>
        /// 关闭
        /// </summary>
        public static void Close()
        {
            if (null == sInstance)
            {
                return;
            }
            // Destroy takes effect at the end of the frame; sInstance is cleared in OnDestroy, not
            // here.
            GameObject.Destroy(sInstance.gameObject);
        }
    }

}

/*
 * Persists a per-device identifier, choosing the cached field, file name and slot number by
 * whether ServerConfig.SiteID is IOS_Mivavik, so the two sites keep separate values.
 * ReadDeviceFromLocals tries the keychain path first, then a file under
 * Application.persistentDataPath, and finally falls back to SystemInfo.deviceUniqueIdentifier,
 * writing what it settles on back to storage. The file holds a 4-byte random key followed by the
 * UTF-8 identifier with each byte XORed by that key. SaveDeviceToDoc writes that layout and
 * ReadDeviceFromDoc reads it back in the same order.
 */
using UnityEngine;
using System;
using System.IO;
using Conf;

namespace DalsaVan { 
    public class LocalStorageUtility
    
    {

        /// <summary>
        /// Slot numbers for stored values; CCTP returns the value of kUUID or kUUID_Mivavik
        /// depending on the site.
        /// </summary>
        public enum KCEnum
        { 
            kNone = 0,
			kUUID = 1,
			kINSTALLID = 2,
			kUUID_Mivavik = 3,
        }
    

        #region singleton
        /// <summary>
        /// singleton
        /// </summary>
        private LocalStorageUtility()
        {
        }
        private static LocalStorageUtility sInstance = null;
        /// <summary>
        /// Created on first access and reused afterwards, so the cached device id fields live for
        /// the whole process.
        /// </summary>
        public static LocalStorageUtility Instance
        {
            get
            {
                if (sInstance == null)
                {
                    sInstance = new LocalStorageUtility();
                }
                return sInstance;
            }
        }
        #endregion

        public const string KC_UDID = "UDID";
		public const string KC_INSTALL_ID = "INSTALL_ID";
		
		private string mDeviceId = string.Empty;
		private	string mDeviceId_mivavik = string.Empty;
		
		/// <summary>
		/// Slot number for the device id: 1 normally, 3 when the site is IOS_Mivavik.
		/// </summary>
		private int CCTP {
			get {
				int idx = 1;
				if (ServerConfig.SiteID == PlatformConfig.SITE_ID.IOS_Mivavik) {
					idx = 3;
				}
				return idx;
			}
		}
		
		/// <summary>
		/// Base name of the id file, giving UDID.bin or UDID_Mivavik.bin.
		/// </summary>
		private string CCDoc {
			get	{
				string v = "UDID";
				if (ServerConfig.SiteID == PlatformConfig.SITE_ID.IOS_Mivavik) {
					v = K_UDID_Mivavik;
				}
				return v;
			}
		}
		
		/// <summary>
		/// Reads and writes whichever of the two cached fields belongs to the current site, so a
		/// change of SiteID at runtime exposes a different cached value.
		/// </summary>
		private string CCDeviceId {
			get {
				string deviceId = mDeviceId;
				if ( ServerConfig.SiteID == PlatformConfig.SITE_ID.IOS_Mivavik ) {
					deviceId = mDeviceId_mivavik;
				}
				return deviceId;
			}
			set {
				if (ServerConfig.SiteID == PlatformConfig.SITE_ID.IOS_Mivavik) {
					 mDeviceId_mivavik = value;
				} else {
					mDeviceId = value;
				}
			}
		}
		
		/// <summary>
		/// Returns the site's cached id, or on first use caches SystemInfo.deviceUniqueIdentifier;
		/// it does not consult the stored file.
		/// </summary>
		public string DeviceID {
			get {
				if ( !string.IsNullOrEmpty(CCDeviceId) ) {
					return CCDeviceId;
				}
				
				CCDeviceId = SystemInfo.deviceUniqueIdentifier; 
				return CCDeviceId;
			}
		}
		
		public string InstalledDeviceID {
			get {
				int tp = (int)KCEnum.kINSTALLID;
				string sid = string.Empty;
				return sid;
			}
		}

		/// <summary>
		/// A non-empty keychain value is copied into the file so both stores agree; otherwise the
		/// file is used, and only if that is also empty is the system identifier taken and written
		/// to both stores.
		/// </summary>
		public string ReadDeviceFromLocals ()
		{
			string strDID = string.Empty;
			
			strDID = this.ReadDeviceFromKeychain();
			if(!string.IsNullOrEmpty(strDID))
			{
				this.SaveDeviceToDoc(strDID);
			}
			else	//kc中的id为空
			{
				strDID = this.ReadDeviceFromDoc();
				if(string.IsNullOrEmpty(strDID))	//doc中的id也为空
				{
					strDID = SystemInfo.deviceUniqueIdentifier;
					this.SaveDeviceToLocals(strDID);	//进行重新保存一次
				}
			}
			return strDID;
		}
		
		public void SaveDeviceToLocals (string did)
		{
			this.SaveDeviceToKeychain(did);
			this.SaveDeviceToDoc(did);
		}

        /// <summary>
        /// 清除本地的设备编号，只能用在测试域中进行设备编号的测试
        /// </summary>
        public void ClearDeviceID()
        {
            this.mDeviceId = string.Empty;
			this.mDeviceId_mivavik = string.Empty;
			
			SaveDeviceToKeychain(string.Empty);
			SaveDeviceToDoc(string.Empty);
        }

		private string ReadDeviceFromKeychain()
		{
			int tp = CCTP;
			return string.Empty;
		}

		private void SaveDeviceToKeychain(string did)
		{
			int tp = CCTP;
		}

		public void SaveInstallIDToKeychain()
		{
			int tp = (int)KCEnum.kINSTALLID;
			string udid = SystemInfo.deviceUniqueIdentifier;
		}

		 /// <summary>
        /// 读取本地的设备编号，但是必须保证不能清除掉
        /// 保证设备编号的稳定型和唯一性
        /// </summary>
        /// <returns></returns>
        public string ReadDeviceFromDoc()
        {
            string savKey = this.CCDoc;
            // Null means the file is missing or unreadable, which yields an empty string; a
            // present file is expected to be at least four bytes long.
            byte[] btsReaded = this.ReadFileFromDocuments(savKey + ".bin");
            if (btsReaded != null)
            {
                // The key is read in the platform's byte order, the same BitConverter order used
                // when saving.
                int keyInt = System.BitConverter.ToInt32(btsReaded, 0);
                byte[] encBts = new byte[btsReaded.Length - 4];
                Array.Copy(btsReaded, 4, encBts, 0, encBts.Length);

                string decVal = this.DecryptoFromBytes(keyInt, encBts);
                return decVal;
            }
            return string.Empty;
        }

        private void SaveDeviceToDoc (string did)
		{
			// Unity's integer Range excludes the maximum, so the key is 1 to 254 and never zero, a
			// value that would leave the bytes unchanged.
			int rndKey = UnityEngine.Random.Range(1,255);	//产生一个随机数
            byte[] rndKeyBts = System.BitConverter.GetBytes(rndKey);
            byte[] encBts = this.EncryptoToBytes(rndKey, did);

            // Layout example: did "AB" with key 3 on a little-endian device gives the bytes 03 00
            // 00 00 42 41.
            byte[] rndBts = new byte[4 + encBts.Length];
            Array.Copy(rndKeyBts, 0, rndBts, 0, rndKeyBts.Length);
            Array.Copy(encBts, 0, rndBts, 4, encBts.Length);

            string tkey = this.CCDoc;	//在存储途中会发现所有的动作都通过Save*开头的动作来进行完成
            this.SaveFileToDocuments(tkey + ".bin", rndBts);
		}

        public string DocDir
        {
            get {
                // The path is cached after the first call, and a trailing slash is added so
                // filenames can be appended directly.
                if (string.IsNullOrEmpty(mDocDir))
                {
                    mDocDir = Application.persistentDataPath;
                }
                if (!string.IsNullOrEmpty(mDocDir) && !mDocDir.EndsWith("/"))
                {
                    mDocDir += "/";
                }
                return mDocDir;
            }
        }
        public const string DOC_NAME = "/Documents/";
        public const string K_UDID = "UDID";
		public const string K_UDID_Mivavik = "UDID_Mivavik";
        private string mDocDir = string.Empty;

        /// <summary>
        /// Errors are only logged, so a failed write leaves any older file in place and the caller
        /// is not told.
        /// </summary>
        public void SaveFileToDocuments(string filename, byte[] bts)
        {
            try
            {
                string path = this.DocDir + filename;
                File.WriteAllBytes(path, bts);
            }
            catch (Exception ex)
            {
                Debug.Log("SaveFileToDocuments-Err:" + ex.Message);
            }
        }

        /// <summary>
        /// Returns null both for a missing file and for a read error.
        /// </summary>
        public byte[] ReadFileFromDocuments(string filename)
        {
            string path = string.Empty;
            byte[] bts = null;
            try
            {
                path = this.DocDir + filename;
                if (!File.Exists(path))
                {
                    return null;
                }
                bts = File.ReadAllBytes(path);
            }
            catch (Exception ex)
            {
                Debug.Log("ReadFileFromDocuments-Err:"+ex.Message);
            }
            return bts;
        }

        
		
		/// <summary>
		/// The XORed bytes are Base64-encoded so the result is printable text; DecryptoString
		/// reverses this with the same key.
		/// </summary>
		public string EncryptoString(int keyInt, string srcStr)
        {
            byte[] bts = this.EncryptoToBytes(keyInt, srcStr);

            string destStr = Convert.ToBase64String(bts);
            return destStr;
        }

        public string DecryptoString(int keyInt, string srcStr)
        {
            byte[] bts = Convert.FromBase64String(srcStr);
            return this.DecryptoFromBytes(keyInt, bts);
        }

        /// <summary>
        /// Only the low 8 bits of keyInt affect the result, since each XOR is cast back to a byte;
        /// applying the same key twice restores the input.
        /// </summary>
        public byte[] EncryptoToBytes(int keyInt, string srcStr)
        {
            byte[] srcBts = System.Text.Encoding.UTF8.GetBytes(srcStr);
            for (int i = 0; i < srcBts.Length; i++)
            {
                srcBts[i] = (byte)(srcBts[i] ^ keyInt);
            }
            return srcBts;
        }

        /// <summary>
        /// Decodes in place, so the caller's array is overwritten with the plain bytes.
        /// </summary>
        public string DecryptoFromBytes(int keyInt, byte[] bts)
        {
            for (int i = 0; i < bts.Length; i++)
            {
                bts[i] = (byte)(bts[i] ^ keyInt);
            }

            string srcStr = System.Text.Encoding.UTF8.GetString(bts);
            return srcStr;
        }
    }
}

/*
 * Attribute types carrying a flag, a rate or names; IgnoreNull, IgnoreDefault and EnumEx also hold
 * small checks on values.
 */
using System;
using System.Reflection;

namespace SgJson
{
    public class OptionalAttribute : Attribute
    {
        private int mFlag;

        public OptionalAttribute()
            : this(0)
        {
        }
        public OptionalAttribute(int flag)
        {
            mFlag = flag;
        }
        public int Flag
        {
            get { return mFlag; }
        }
    }
    public class IgnoreFieldAttribute : Attribute
	{
		public IgnoreFieldAttribute()
		{

		}
	}
	public class IntToFloatAttribute : Attribute
	{
        private int mRate;
        /// <summary>
        /// Rate is 1 when none is given.
        /// </summary>
        public IntToFloatAttribute()
            : this(1)
		{
		}
        public IntToFloatAttribute(int rate)
        {
            mRate = rate;
        }
        public int Rate
        {
            get { return mRate; }
        }
	}
	public class PlusAttribute : Attribute
	{
		public PlusAttribute()
		{
		}
	}
    public class CopyAttribute : Attribute
    {
        private string mName="";
        public CopyAttribute(string n)
        {
            mName = n;
        }
        public string Name
        {
            get { return mName; }
        }
    }
    public class RetainAttribute : Attribute
    {
        public RetainAttribute()
        {
        }
    }
	public class InitAttribute : Attribute
	{
		public InitAttribute()
		{
		}
	}
	public class CopyAssetsAttribute : Attribute
	{
		public CopyAssetsAttribute()
		{
		}
	}
	
    public class IgnoreNullAttribute : Attribute
    {
        private string mName= string.Empty;
        public IgnoreNullAttribute(string n )
        {
            mName = n;
        }
        /// <summary>
        /// Lower-cases obj's text but compares it with mName unchanged, so mName must be lower-case
        /// to match. With "none", the values "None" and "NONE" count as null, as do null and an
        /// empty string.
        /// </summary>
        public bool IsNull(object obj)
        {
            if(obj==null)
            {
                return true;
            }
            string str = obj.ToString();
            str = str.ToLower();
            if (string.IsNullOrEmpty(str) || str==mName)
            {
                return true;
            }
            return false;
        }
    }
	public class ServerNameAttribute : Attribute
	{
		private string mUpName;
        private string mDownName;
        /// <summary>
        /// With no argument, both names are "name"; one argument sets both names; with two, the
        /// first is the download name and the second the upload name.
        /// </summary>
        public ServerNameAttribute()
			:this("name")
		{
		}
        public ServerNameAttribute(string n)
            : this(n, n)
        {
        }
        public ServerNameAttribute(string dName, string uName)
		{
			mDownName = dName;
			mUpName = uName;
		}
		public string UploadName
		{
			get { return mUpName;}
		}
		public string DownloadName
		{
			get { return mDownName; }
		}
	}
	public class EnumExAttribute : Attribute
	{
		private string mName;
        public EnumExAttribute()
            : this("name")
		{
		}
        public EnumExAttribute(string n)
		{
			mName = n;
		}
		/// <summary>
		/// Returns the EnumEx name of the member named by ToString, or ToString itself when that
		/// member has no EnumEx name. Combined flags or undefined values give text such as "A, B"
		/// or "5", which names no member.
		/// </summary>
		public static string GetName(object enm)
		{
            string tStr = enm.ToString();
            MemberInfo[] info = enm.GetType().GetMember(enm.ToString());
            if (info != null && info.Length > 0)
            {
                EnumExAttribute eobj = Attribute.GetCustomAttribute(info[0], typeof(EnumExAttribute)) as EnumExAttribute;
                if (eobj != null)
                {
                    tStr = eobj.mName;
                }
            }
			return tStr;
		}
	}
	public class IgnoreDefaultAttribute : Attribute
	{
		private object mDefaultObj;
        /// <summary>
        /// The default is a boxed int 0, and Equals also compares types, so a float 0f or a long 0L
        /// does not count as the default.
        /// </summary>
        public IgnoreDefaultAttribute() : this(0)
		{
		}

		public IgnoreDefaultAttribute(object obj)
		{
			mDefaultObj = obj;
		}
		public bool IsDefault(object obj)
		{
			// A null default matches only null.
			if (mDefaultObj == null)
			{
				if (obj == null)
					return true;
				else
					return false;
			}
			if (mDefaultObj.Equals(obj))
				return true;
			return false;
		}
	}
}

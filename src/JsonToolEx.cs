/*
 * Defines attributes that mark fields for the JSON mapper: optional, ignored, renamed separately
 * for download and upload, skipped when default, and named enum values. Only two of them hold
 * logic here. EnumExAttribute.GetName turns an enum value into the name given by its attribute,
 * and IgnoreDefaultAttribute.IsDefault compares a value with the stored default.
 */
using System;

/// <summary>
/// Optional attribute.
/// 有就把数据给赋上，没有就不赋值
/// </summary>
public class OptionalAttribute : Attribute
{
    int mFlag;
    
    public OptionalAttribute() : this(0) {}
    
    public OptionalAttribute(int flag)
    {
        this.mFlag = flag;
    }
    
    public int Flag
    {
        get {
            return mFlag;
        }
    }   
}


/// <summary>
/// Ignore field attribute.
/// 强制忽略所有判定，数据会置0，如果非字符串，则都是值判断，NEVER NULL!!
/// </summary>
public class IgnoreFieldAttribute : Attribute {
    
}


/// <summary>
/// Server name attribute.
/// 字段名字改变
/// </summary>
public class ServerNameAttribute : Attribute
{
    string mUpName, mDownName;
    
    /// <summary>
    /// With no argument the name is the literal text name; with one argument that name is used for
    /// both download and upload.
    /// </summary>
    public ServerNameAttribute() : this("name") {}
        
    public ServerNameAttribute(string n) : this(n, n) {}
    
    public ServerNameAttribute(string dName, string uName)
    {
        mDownName = dName;
        mUpName = uName;
    }
    
    public string UploadName
    {
        get {
            return mUpName;
        }
    }
    
    public string DownloadName
    {
        get {
            return mDownName;
        }       
    }   
}


/// <summary>
/// Enum Extionsion Attribute.
/// 从enum获取相应字符串
/// </summary>
public class EnumExAttribute : Attribute
{
    string mName;
    
    public EnumExAttribute() : this("name") {}
    
    public EnumExAttribute(string n)
    {
        mName = n;
    }
    
    public static string GetName(object enm)
    {
        // Falls back to ToString when the member has no EnumExAttribute; a combined flags value
        // such as A, B matches no member and also falls back, and a null enm throws.
        string name = enm.ToString();
        
        System.Reflection.MemberInfo[] mis = enm.GetType().GetMember( enm.ToString() );
        
        if( mis != null && mis.Length > 0 )
        {
            EnumExAttribute simpleAttr = System.Attribute.GetCustomAttribute( mis[0], typeof(EnumExAttribute) ) as EnumExAttribute;
            
            if( simpleAttr != null )
                name = simpleAttr.mName;
        }
        
        return name;
    }
}


/// <summary>
/// Ignore default attribute.
/// 忽略上传的缺省值
/// </summary>
public class IgnoreDefaultAttribute : Attribute
{
    object mDefaultObj;
    
    /// <summary>
    /// The default is a boxed int 0, so a long 0 or an enum zero is not Equal to it.
    /// </summary>
    public IgnoreDefaultAttribute() : this(0) {}
    
    public IgnoreDefaultAttribute(object obj)
    {
        mDefaultObj = obj;
    }  
    
    public bool IsDefault( object obj )
    {
        // A null default matches only null.
        if( mDefaultObj == null )
        {
            if( obj == null )
                return true;
            else
                return false;
        }
        
        if( mDefaultObj.Equals(obj) )
            return true;
        else
            return false;
    }
}

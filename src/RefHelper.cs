/*
 * Resolves types of the runtime-loaded chat library by name and caches them along with their
 * fields, properties and methods. A call such as getMethodInfo("NSChat.NSSocket", "Close") first
 * fetches or builds the RefType for that type name, then asks it for the member. Reflection finds
 * each member only on the first request, and a Hashtable serves it after that. Type names are
 * qualified with NSChatProxy.Instance.AsmFullName, so the library must already be loaded when a
 * type is first looked up. Nothing is ever evicted.
 */
using System;
using System.Collections;
using System.Reflection;

public class RefHelper
{
  /// <summary>
  /// The singleton instance.
  /// </summary>
  private static RefHelper _instance = null;
  public static RefHelper Instance
  {
    get
    {
      if (_instance == null)
      {
        // Built lazily on first access and kept for the rest of the run.
        _instance = new RefHelper();
      }
      return _instance;
    }
  }

  /// <summary>
  /// The cached types.
  /// </summary>
  private Hashtable mCachedTypes;

  /// <summary>
  /// Initializes a new instance of the <see cref="RefHelper"/> class.
  /// </summary>
  private RefHelper()
  {
    mCachedTypes = new Hashtable();
  }

  /// <summary>
  /// Creates the object.
  /// </summary>
  /// <returns>The object.</returns>
  /// <param name="typeName">Type name.</param>
  public object createObject(string typeName)
  {
    RefType refType = null;
    object sock = null;

    refType = getCachedRefType(typeName);
    // Activator.CreateInstance(Type) needs a public parameterless constructor on the library type.
    sock = Activator.CreateInstance(refType.CachedType);
    return sock;
  }

  /// <summary>
  /// Gets the field.
  /// </summary>
  /// <returns>The field.</returns>
  /// <param name="typeName">Type name.</param>
  /// <param name="fName">Field name.</param>
  public FieldInfo getField(string typeName, string fName)
  {
    RefType refType = null;
    FieldInfo fInfo = null;

    refType = getCachedRefType(typeName);
    fInfo = refType.getCachedField(fName);
    return fInfo;
  }

  /// <summary>
  /// Gets the property info.
  /// </summary>
  /// <returns>The property info.</returns>
  /// <param name="typeName">Type name.</param>
  /// <param name="pName">Name of property.</param>
  public PropertyInfo getPropertyInfo(string typeName, string pName)
  {
    RefType refType = null;
    PropertyInfo pInfo = null;

    refType = getCachedRefType(typeName);
    pInfo = refType.getCachedPropertyInfo(pName);
    return pInfo;
  }

  /// <summary>
  /// Gets the method info.
  /// </summary>
  /// <returns>The method info.</returns>
  /// <param name="typeName">Type name.</param>
  /// <param name="name">Name.</param>
  public MethodInfo getMethodInfo(string typeName, string name)
  {
    RefType refType = null;
    MethodInfo mInfo = null;

    refType = getCachedRefType(typeName);
    mInfo = refType.getCachedMethodInfo(name);
    return mInfo;
  }

  /// <summary>
  /// Gets the type of the cached ref.
  /// </summary>
  /// <returns>The cached ref type.</returns>
  /// <param name="typeName">Type name.</param>
  private RefType getCachedRefType(string typeName)
  {
    Type tp = null;
    RefType rfType = null;

    // The cache is keyed by the exact string passed in, so one type written two ways gets two
    // entries.
    if (mCachedTypes.ContainsKey(typeName))
    {
      rfType = mCachedTypes[typeName] as RefType;
      return rfType;
    }

    // If Type.GetType finds nothing it returns null, and that null is wrapped and cached like any
    // other result.
    tp = getTypeByName(typeName);
    rfType = new RefType(tp);
    mCachedTypes.Add(typeName, rfType);
    return rfType;
  }

  /// <summary>
  /// Gets the type of the by name.
  /// </summary>
  /// <returns>The type by name.</returns>
  /// <param name="typeName">Type name.</param>
  private Type getTypeByName(string typeName)
  {
    Type tp = null;
    // Builds an assembly-qualified name, for example "NSChat.NSLog," followed by the loaded
    // assembly's full name.
    tp = Type.GetType(string.Concat(typeName, ",", NSChatProxy.Instance.AsmFullName));
    return tp;
  }

  /// <summary>
  /// Ref type.
  /// </summary>
  public class RefType
  {
    /// <summary>
    /// The type of the m cached.
    /// </summary>
    private Type mCachedType;

    /// <summary>
    /// The field cached.
    /// </summary>
    private Hashtable mCachedFields;

    /// <summary>
    /// The property cached.
    /// </summary>
    private Hashtable mCachedProperties;

    /// <summary>
    /// The method info cached.
    /// </summary>
    private Hashtable mCachedMethods;

    /// <summary>
    /// Initializes a new instance of the <see cref="RefType"/> class.
    /// </summary>
    /// <param name="tp">Tp.</param>
    public RefType(Type tp)
    {
      init(tp);
    }

    /// <summary>
    /// Sets the type.
    /// </summary>
    /// <param name="tp">Tp.</param>
    public void setType(Type tp)
    {
      // Only the type changes; member entries cached from the previous type stay in their tables.
      this.mCachedType = tp;
    }

    /// <summary>
    /// Gets the type of the cached.
    /// </summary>
    /// <value>The type of the cached.</value>
    public Type CachedType
    {
      get
      {
        return mCachedType;
      }
    }

    /// <summary>
    /// Gets the cached field.
    /// </summary>
    /// <returns>The cached field.</returns>
    /// <param name="name">Name.</param>
    public FieldInfo getCachedField(string name)
    {
      FieldInfo fInfo = null;
      if (mCachedFields.ContainsKey(name))
      {
        fInfo = mCachedFields[name] as FieldInfo;
      }
      else
      {
        // Type.GetField(name) finds public members only. A missing name returns null, which is
        // cached as well, so later calls keep returning null without searching again.
        fInfo = mCachedType.GetField(name);
        mCachedFields[name] = fInfo;
      }
      return fInfo;
    }

    /// <summary>
    /// Gets the cached property info.
    /// </summary>
    /// <returns>The cached property info.</returns>
    /// <param name="name">Name.</param>
    public PropertyInfo getCachedPropertyInfo(string name)
    {
      PropertyInfo pInfo = null;
      if (mCachedProperties.ContainsKey(name))
      {
        pInfo = mCachedProperties[name] as PropertyInfo;
      }
      else
      {
        pInfo = mCachedType.GetProperty(name);
        // Hashtable.Add throws on a duplicate key, which the ContainsKey check above rules out.
        mCachedProperties.Add(name, pInfo);
      }
      return pInfo;
    }

    /// <summary>
    /// Gets the cached method info.
    /// </summary>
    /// <returns>The cached method info.</returns>
    /// <param name="name">Name.</param>
    public MethodInfo getCachedMethodInfo(string name)
    {
      MethodInfo mInfo = null;
      if (mCachedMethods.ContainsKey(name))
      {
        mInfo = mCachedMethods[name] as MethodInfo;
      }
      else
      {
        // GetMethod(name) throws AmbiguousMatchException when the name is overloaded, so each
        // method looked up this way needs a single public overload.
        mInfo = mCachedType.GetMethod(name);
        mCachedMethods.Add(name, mInfo);
      }
      return mInfo;
    }

    /// <summary>
    /// Inits the specified tp.
    /// </summary>
    /// <param name="tp">Tp.</param>
    private void init(Type tp)
    {
      // All three member tables start empty and fill only through the getCached methods.
      mCachedType = tp;
      mCachedFields = new Hashtable();
      mCachedProperties = new Hashtable();
      mCachedMethods = new Hashtable();
    }
  }
}

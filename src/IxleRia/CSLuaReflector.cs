/*
 * Reflection helpers for scripts, reached through a lazily created singleton. FindType searches
 * every loaded assembly, and for generic names it resolves each bracketed argument and retries
 * with assembly-qualified names. The other lookups use Type.GetType, which finds only types in
 * this assembly or mscorlib unless the name is assembly-qualified. Method calls go through
 * GetCustomMethodInfo, which matches by name and argument count and turns script numbers, which
 * are doubles, into int or float before Invoke.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace IxleRia
{
    public class CSLuaReflector
    {
        /// <summary>
        /// Filled on first use only; assemblies loaded after that are never searched.
        /// </summary>
        List<Assembly> mAssemblies;

        /// <summary>
        /// Private, so Instance is the only way to get this helper.
        /// </summary>
        CSLuaReflector() { }
        static CSLuaReflector sInstance = null;
        public static CSLuaReflector Instance
        {
            get
            {
                if (sInstance == null)
                    sInstance = new CSLuaReflector();
                return sInstance;
            }
        }

        void InitAssemblies()
        {
            if (mAssemblies != null)
                return;
            mAssemblies = new List<Assembly>();
            foreach(Assembly ab in AppDomain.CurrentDomain.GetAssemblies())
            {
                mAssemblies.Add(ab);
            }
        }
        public static Type FindTypeV2(string className, bool isQualifiedName = false)
        {
            return Instance.FindType(className, isQualifiedName);
        }
        /// <summary>
        /// An exact-name match in any cached assembly wins first, so plain names and names that are
        /// already fully qualified resolve here.
        /// </summary>
        public Type FindType(string className, bool isQualifiedName = false)
        {
            if (mAssemblies == null)
                InitAssemblies();
            foreach (Assembly ab in mAssemblies) {
                Type tp = ab.GetType(className);
                if (tp != null) {
                    return tp;
                }
            }

            // For List`1[System.Int32], idx is the bracket position; the prefix keeps "List`1["
            // and the rest, without its closing bracket, is split on commas into "System.Int32".
            int idx = className.IndexOf('[');
            // idx > 0 rules out names that begin with a bracket; isQualifiedName stops the rebuilt
            // name from being split a second time.
            if (idx > 0 && !isQualifiedName) {
                string clsname = className.Substring(0, idx + 1);
                string[] typs =  className.Substring(idx + 1, className.Length - clsname.Length - 1).Split(',');
                for (int i = 0; i < typs.Length; i++) {
                    // If any argument cannot be found, the whole lookup returns null.
                    Type tp = FindType(typs[i].Trim());
                    if (tp == null)
                        return null;
                    if (i != 0)
                        clsname += ", ";
                    // Continuing the example, this builds List`1[[<Int32's assembly-qualified
                    // name>]], the doubly bracketed form that Assembly.GetType accepts.
                    clsname += "[" + tp.AssemblyQualifiedName + "]";
                }
                clsname += "]";
                // Retried with isQualifiedName true, so if this also misses it returns null
                // instead of recursing again.
                return FindType(clsname, true);
            }
            return null;
        }
        /// <summary>
        /// Does not use FindType; the name must be assembly-qualified unless the type is in this
        /// assembly or mscorlib.
        /// </summary>
        public Component AddComponent(GameObject go, string comName)
        {
            Type tp = Type.GetType(comName);
            return go.AddComponent(tp);
        }
        /// <summary>
        /// Activator.CreateInstance here needs a public parameterless constructor.
        /// </summary>
        public object NewObject(string clsName)
        {
            Type tp = Type.GetType(clsName);
            return Activator.CreateInstance(tp);
        }
        /// <summary>
        /// Looks up the member on the instance's runtime type; a null instance gives null.
        /// </summary>
        public object GetInstField(object inst, string fldName)
        {
            if (inst == null)
                return null;
            Type tp = inst.GetType();
            return GetFieldByName(inst, tp, fldName);
        }
        /// <summary>
        /// Takes the type by name, so static members can be read with a null inst.
        /// </summary>
        public object GetFieldByName(object inst, string tpName, string fldName)
        {
            Type tp = Type.GetType(tpName);
            return GetFieldByName(inst, tp, fldName);
        }
        /// <summary>
        /// Searches public and non-public members, instance and static, and tries fields before
        /// properties. A null result can mean no such member or a stored null.
        /// </summary>
        public object GetFieldByName(object inst, Type tp, string fldName)
        {
            if (tp == null)
                return null;
            BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
            FieldInfo fld = tp.GetField(fldName, flags);
            if (fld != null) {
                return fld.GetValue(inst);
            }
            PropertyInfo prop = tp.GetProperty(fldName, flags);
            if (prop != null) {
                return prop.GetValue(inst, null);
            }
            return null;
        }
        /// <summary>
        /// A null instance is ignored without error.
        /// </summary>
        public void SetInstField(object inst, string fldName, object val)
        {
            if (inst == null)
                return;
            Type tp = inst.GetType();
            SetFieldByName(inst, tp, fldName, val);
        }
        /// <summary>
        /// An empty type name or member name is ignored instead of looked up.
        /// </summary>
        public void SetFieldByName(object inst, string tpName, string fldName, object val)
        {
            if (string.IsNullOrEmpty(tpName) || string.IsNullOrEmpty(fldName))
                return;
            Type tp = Type.GetType(tpName);
            SetFieldByName(inst, tp, fldName, val);
        }
        /// <summary>
        /// Uses the same lookup order as GetFieldByName, and nothing happens if no member matches.
        /// SetValue throws if the value's type does not fit, for example a raw double written to an
        /// int field.
        /// </summary>
        public void SetFieldByName(object inst, Type tp, string fldName, object val)
        {
            if (tp == null)
                return;
            BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
            FieldInfo fld = tp.GetField(fldName, flags);
            if (fld != null) {
                fld.SetValue(inst, val);
                return;
            }
            PropertyInfo prop = tp.GetProperty(fldName, flags);
            if (prop != null) {
                prop.SetValue(inst, val, null);
            }
            return;
        }

        public object CallInstMethod(object inst, string mdName)
        {
            return CallInstMethod(inst, mdName, null);
        }
        /// <summary>
        /// args can be changed in place by GetCustomMethodInfo before Invoke gets them. A null
        /// result means either no matching method or a method that returned null.
        /// </summary>
        public object CallInstMethod(object inst, string mdName, object[] args)
        {
            Type tp = inst.GetType();
            MethodInfo mdInfo = GetCustomMethodInfo(tp, mdName, args);
            if (mdInfo == null)
                return null;
            return mdInfo.Invoke(inst, args);
        }

        public object CallMethodByName(object inst, string tpName, string mdName)
        {
            return CallMethodByName(inst, tpName, mdName, null);
        }
        public object CallMethodByName(object inst, string tpName, string mdName, object[] args)
        {
            Type tp = Type.GetType(tpName);
            MethodInfo mdInfo = GetCustomMethodInfo(tp, mdName, args);
            if (mdInfo == null)
                return null;
            return mdInfo.Invoke(inst, args);
        }

        /// <summary>
        /// Returns the first method, in GetMethods order, whose name matches and whose every
        /// argument converts; among overloads with the same number of parameters, the first one
        /// that accepts the values wins.
        /// </summary>
        MethodInfo GetCustomMethodInfo(Type srcTp, string methodName, object[] args)
        {
            BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
            MethodInfo[] infos = srcTp.GetMethods(flags);
            for (int i = 0; i < infos.Length; i++)
            {
                bool bMethodEquel = true;
                MethodInfo mdInfo = infos[i];

                if (methodName != mdInfo.Name)
                    continue;
                
                //检测参数是否相同
                ParameterInfo[] tParams = mdInfo.GetParameters();
                // A null args array matches only a parameterless method.
                if (args == null && tParams.Length == 0)  //两个都无参数
                {
                    return infos[i];
                }
                // A different count rules this overload out; an empty array still reaches the loop
                // and matches a parameterless method.
                if (args == null || args.Length != tParams.Length)
                {
                    continue;
                }
                object[] converted = new object[args.Length];
                for (int j = 0; args != null && j < args.Length; j++)
                {
                    // Converted values overwrite the entries in args only once every argument
                    // converts, and those are the values Invoke receives.
                    object val = ConvertToType(args[j], tParams[j].ParameterType);
                    if (val != null)
                    {
                        converted[j] = val;
                        continue;
                    }
                    bMethodEquel = false;
                    break;
                }
                if (bMethodEquel)
                {
                    Array.Copy(converted, args, args.Length);
                    return infos[i];
                }
            }
            return null;
        }

        /// <summary>
        /// An exact type match passes through unchanged. A double becomes an int or a float: 3.7
        /// gives 4 as an int, because Convert.ToInt32 rounds to the nearest value, or 3.7f as a
        /// float. Anything else, including an argument whose parameter is a base class or
        /// interface, gives null and rules the method out.
        /// </summary>
        private object ConvertToType(object obj, Type tp)
        {
            if (obj == null)
                return null;
            if (obj.GetType() == tp)
            {
                return obj;
            }
            if(obj is Double)
            {
                //认为是数值类型
                if(tp == typeof(int))
                {
                    return Convert.ToInt32(obj);
                }
                else if(tp == typeof(float))
                {
                    return Convert.ToSingle(obj);
                }
            }
            return null;
        }

        public object GetListItem(System.Collections.IList lst, int idx)
        {
            if (lst != null)
            {
                return lst[idx];
            }
            return null;
        }
        /// <summary>
        /// Calls GetValue with a single index, so it suits one-dimensional arrays only.
        /// </summary>
        public object GetArrayItem(Array lst, int idx)
        {
            if (lst != null)
            {
                return lst.GetValue(idx);
            }
            return null;
        }
    }
}

/*
 * Lazily created registry of component types. SetExceptionType adds a type once.
 * HasExceptionScript is true when the transform's own GameObject has any registered component;
 * child objects are not checked.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class GridExceptionSprite
{
	private static GridExceptionSprite _instance = null;
	public static GridExceptionSprite instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = new GridExceptionSprite();
				_instance.init();
			}
			return _instance;
		}
	}
	List<Type> exceptionTypes = null;
	private void init()
	{
		exceptionTypes = new List<Type>();
	}
	public void SetExceptionType<T>() where T : Component
	{
		Type targetType = typeof(T);
		if (!exceptionTypes.Contains(targetType))
			exceptionTypes.Add(targetType);
	}
	public bool HasExceptionScript(Transform go)
	{
		foreach(Type type in exceptionTypes)
		{
			if (null != go.GetComponent(type))
				return true;
		}
		return false;
	}
}

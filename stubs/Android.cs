// Plain stand-in for the Android side (the ad SDK reached through AndroidJavaClass): each call prints
// its class, method and arguments, and grants nothing.
using System;
using UnityEngine;

public class AndroidJavaObject : IDisposable
{
	protected readonly string className;

	public AndroidJavaObject(string className) { this.className = className; }

	public void CallStatic(string methodName, params object[] args)
	{
		Engine.Print("android: " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
	}

	public T GetStatic<T>(string fieldName)
	{
		if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(className + "." + fieldName);
		return default(T);
	}

	public void Dispose() { }
}

public class AndroidJavaClass : AndroidJavaObject
{
	public AndroidJavaClass(string className) : base(className) { }
}

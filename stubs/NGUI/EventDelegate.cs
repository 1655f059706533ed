// Stand-in for NGUI's EventDelegate: a callback, or a target MonoBehaviour's method by name (any visibility) with bound parameters.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;

public class EventDelegate
{
	public delegate void Callback();

	/// <summary>
	/// Only a fixed value is held here; NGUI's Parameter can also read its value from a field or
	/// property of an object.
	/// </summary>
	public class Parameter
	{
		public object value;
		public Type expectedType = typeof(void);
	}

	MonoBehaviour mTarget;
	string mMethodName;
	Callback mCallback;
	MethodInfo mMethod;
	Parameter[] mParameters;

	public EventDelegate(Callback call) { mCallback = call; }
	public EventDelegate(MonoBehaviour target, string methodName) { mTarget = target; mMethodName = methodName; }

	public Parameter[] parameters
	{
		get { Cache(); return mParameters; }
	}

	void Cache()
	{
		if (mParameters != null) return;
		if (mCallback == null && !ReferenceEquals(mTarget, null) && !string.IsNullOrEmpty(mMethodName))
		{
			MethodInfo[] ms = Engine.Methods(mTarget.GetType(), mMethodName);
			if (ms.Length > 0) mMethod = ms[0];
		}
		var ps = mMethod != null ? mMethod.GetParameters() : new ParameterInfo[0];
		mParameters = new Parameter[ps.Length];
		for (int i = 0; i < ps.Length; i++) mParameters[i] = new Parameter { expectedType = ps[i].ParameterType };
	}

	public bool Execute()
	{
		if (mCallback != null) { mCallback(); return true; }
		if (mTarget == null) return false;
		Cache();
		if (mMethod == null) { Debug.LogError("Could not find method '" + mMethodName + "' on " + mTarget.GetType()); return false; }
		var ps = mMethod.GetParameters();
		var args = new object[ps.Length];
		for (int i = 0; i < ps.Length; i++)
		{
			Type type = ps[i].ParameterType;
			object v = mParameters[i] != null ? mParameters[i].value : null;
			if (v != null && !type.IsInstanceOfType(v) && v is IConvertible) v = Convert.ChangeType(v, type);
			if (v == null && type.IsValueType) v = Activator.CreateInstance(type);
			args[i] = v;
		}
		try { mMethod.Invoke(mMethod.IsStatic ? null : mTarget, args); }
		catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
		return true;
	}

	public override bool Equals(object obj)
	{
		var d = obj as EventDelegate;
		if (d == null) return false;
		if (mCallback != null || d.mCallback != null) return Equals(mCallback, d.mCallback);
		return ReferenceEquals(mTarget, d.mTarget) && mMethodName == d.mMethodName;
	}

	public override int GetHashCode() => mMethodName != null ? mMethodName.GetHashCode() : 0;

	public static void Add(List<EventDelegate> list, EventDelegate ev)
	{
		if (list == null || ev == null) return;
		foreach (var d in list) if (ev.Equals(d)) return;
		list.Add(ev);
	}

	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		for (int i = 0; i < list.Count; i++)
			if (list[i] != null) list[i].Execute();
	}
}

// Stand-in for NGUI's EventDelegate: a callback, or a target component and a method name called by reflection.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class EventDelegate
{
    public delegate void Callback();

    public class Parameter
    {
        public object value;
    }

    const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    readonly Callback mCallback;
    readonly MonoBehaviour mTarget;
    readonly MethodInfo mMethod;
    readonly Parameter[] mParameters = new Parameter[0];

    public EventDelegate(Callback call)
    {
        mCallback = call;
    }

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        mTarget = target;
        mMethod = target.GetType().GetMethod(methodName, Flags);
        mParameters = new Parameter[mMethod.GetParameters().Length];
        for (int i = 0; i < mParameters.Length; i++) mParameters[i] = new Parameter();
    }

    public Parameter[] parameters { get { return mParameters; } }

    public void Execute()
    {
        if (mCallback != null)
        {
            mCallback();
            return;
        }
        var args = new object[mParameters.Length];
        for (int i = 0; i < args.Length; i++) args[i] = mParameters[i].value;
        mMethod.Invoke(mTarget, args);
    }

    public static void Execute(List<EventDelegate> list)
    {
        // NGUI's Execute(list) also drops delegates marked oneShot after running them. This stub
        // has no such flag and keeps every delegate.
        foreach (var del in list.ToArray()) del.Execute();
    }

    public static void Set(List<EventDelegate> list, EventDelegate del)
    {
        list.Clear();
        list.Add(del);
    }
}

/*
 * Keeps one combined delegate per EventType in a static table shared by every caller. AddListener
 * folds a callback into that entry, RemoveListener takes it out, and Broadcast looks the entry up
 * and invokes it with zero, one or two arguments. A listener stays registered until it is removed.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 消息中心：按EventType添加、移除、广播监听
/// </summary>
public static class EventCenter
{
    private static Dictionary<EventType, Delegate> m_EventTable = new Dictionary<EventType, Delegate>();

    private static void Add(EventType eventType, Delegate callBack)
    {
        m_EventTable.TryGetValue(eventType, out Delegate d);
        // When no entry exists, d is null and Combine returns callBack alone. Combining two
        // delegate types throws, so every listener of one event must share one signature.
        m_EventTable[eventType] = Delegate.Combine(d, callBack);
    }

    private static void Remove(EventType eventType, Delegate callBack)
    {
        if (m_EventTable.TryGetValue(eventType, out Delegate d))
        {
            // Removing the last listener leaves the key mapped to null rather than deleting it, so
            // a later Broadcast finds nothing to call.
            m_EventTable[eventType] = Delegate.Remove(d, callBack);
        }
    }

    private static Delegate Get(EventType eventType)
    {
        m_EventTable.TryGetValue(eventType, out Delegate d);
        return d;
    }

    public static void AddListener(EventType eventType, CallBack callBack)
    {
        Add(eventType, callBack);
    }

    public static void AddListener<T>(EventType eventType, CallBack<T> callBack)
    {
        Add(eventType, callBack);
    }

    public static void AddListener<T, X>(EventType eventType, CallBack<T, X> callBack)
    {
        Add(eventType, callBack);
    }

    public static void RemoveListener(EventType eventType, CallBack callBack)
    {
        Remove(eventType, callBack);
    }

    public static void RemoveListener<T>(EventType eventType, CallBack<T> callBack)
    {
        Remove(eventType, callBack);
    }

    public static void RemoveListener<T, X>(EventType eventType, CallBack<T, X> callBack)
    {
        Remove(eventType, callBack);
    }

    public static void Broadcast(EventType eventType)
    {
        (Get(eventType) as CallBack)?.Invoke();
    }

    /// <summary>
    /// The as cast yields null when the argument types differ from the registered callback's, so
    /// such a broadcast silently calls nothing.
    /// </summary>
    public static void Broadcast<T>(EventType eventType, T arg)
    {
        (Get(eventType) as CallBack<T>)?.Invoke(arg);
    }

    public static void Broadcast<T, X>(EventType eventType, T arg1, X arg2)
    {
        (Get(eventType) as CallBack<T, X>)?.Invoke(arg1, arg2);
    }
}

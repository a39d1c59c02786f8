// Stand-in for the Messenger event bus: named events with typed listeners.
using System;
using System.Collections.Generic;

/// <summary>
/// Imitates the Messenger event bus. Each combination of argument types has its own table, so one
/// event name under Messenger&lt;T&gt; and Messenger&lt;T, U&gt; is two separate events. A
/// broadcast with no listener throws unless DONT_REQUIRE_LISTENER is passed.
/// </summary>
public enum MessengerMode { DONT_REQUIRE_LISTENER, REQUIRE_LISTENER }

public delegate void Callback<T>(T arg1);
public delegate void Callback<T, U>(T arg1, U arg2);

/// <summary>Thrown by a REQUIRE_LISTENER broadcast that nobody listens to.</summary>
public class BroadcastException : Exception
{
    public BroadcastException(string msg) : base(msg) { }
}

static class MessengerTable
{
    public static void Add(Dictionary<string, Delegate> table, string eventType, Delegate handler)
    {
        table.TryGetValue(eventType, out Delegate d);
        table[eventType] = Delegate.Combine(d, handler);
    }

    public static void Remove(Dictionary<string, Delegate> table, string eventType, Delegate handler)
    {
        if (!table.TryGetValue(eventType, out Delegate d)) return;
        d = Delegate.Remove(d, handler);
        if (d == null) table.Remove(eventType);
        else table[eventType] = d;
    }

    /// <summary>The listeners at the time of the call (a delegate's list does not change), or null.</summary>
    public static Delegate Get(Dictionary<string, Delegate> table, string eventType, MessengerMode mode)
    {
        if (table.TryGetValue(eventType, out Delegate d)) return d;
        if (mode == MessengerMode.REQUIRE_LISTENER)
            throw new BroadcastException("Broadcasting message \"" + eventType + "\" but no listener found.");
        return null;
    }
}

public static class Messenger<T>
{
    static readonly Dictionary<string, Delegate> eventTable = new Dictionary<string, Delegate>();

    public static void AddListener(string eventType, Callback<T> handler) => MessengerTable.Add(eventTable, eventType, handler);
    public static void RemoveListener(string eventType, Callback<T> handler) => MessengerTable.Remove(eventTable, eventType, handler);
    public static void Broadcast(string eventType, T arg1) => Broadcast(eventType, arg1, MessengerMode.REQUIRE_LISTENER);
    public static void Broadcast(string eventType, T arg1, MessengerMode mode)
        => ((Callback<T>)MessengerTable.Get(eventTable, eventType, mode))?.Invoke(arg1);
}

public static class Messenger<T, U>
{
    static readonly Dictionary<string, Delegate> eventTable = new Dictionary<string, Delegate>();

    public static void AddListener(string eventType, Callback<T, U> handler) => MessengerTable.Add(eventTable, eventType, handler);
    public static void RemoveListener(string eventType, Callback<T, U> handler) => MessengerTable.Remove(eventTable, eventType, handler);
    public static void Broadcast(string eventType, T arg1, U arg2) => Broadcast(eventType, arg1, arg2, MessengerMode.REQUIRE_LISTENER);
    public static void Broadcast(string eventType, T arg1, U arg2, MessengerMode mode)
        => ((Callback<T, U>)MessengerTable.Get(eventTable, eventType, mode))?.Invoke(arg1, arg2);
}

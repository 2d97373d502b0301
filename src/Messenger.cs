/*
 * Holds one multicast delegate per event name in a static dictionary, which AddListener grows,
 * RemoveListener shrinks (dropping the name once empty) and Broadcast invokes if present. Plain
 * and generic overloads share the one dictionary, so every listener of a name must take the same
 * argument type its Broadcast uses.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Battle events by name (MessageEventType): listeners are called in the order they were added.
/// </summary>
public static class Messenger
{
    private static Dictionary<string, Delegate> events = new Dictionary<string, Delegate>();

    public static void AddListener(string eventType, Action handler)
    {
        Add(eventType, handler);
    }

    public static void AddListener<T>(string eventType, Action<T> handler)
    {
        Add(eventType, handler);
    }

    public static void RemoveListener(string eventType, Action handler)
    {
        Remove(eventType, handler);
    }

    public static void RemoveListener<T>(string eventType, Action<T> handler)
    {
        Remove(eventType, handler);
    }

    public static void Broadcast(string eventType)
    {
        Delegate d;
        if (events.TryGetValue(eventType, out d))
        {
            ((Action)d)();
        }
    }

    public static void Broadcast<T>(string eventType, T arg)
    {
        Delegate d;
        if (events.TryGetValue(eventType, out d))
        {
            ((Action<T>)d)(arg);
        }
    }

    static void Add(string eventType, Delegate handler)
    {
        Delegate d;
        events.TryGetValue(eventType, out d);
        // Combining with a null d yields the handler alone, and adding the same handler twice
        // makes it run twice per broadcast.
        events[eventType] = Delegate.Combine(d, handler);
    }

    static void Remove(string eventType, Delegate handler)
    {
        Delegate d;
        if (events.TryGetValue(eventType, out d))
        {
            // Delegate.Remove takes out only the last occurrence, so a handler added twice needs
            // two removals.
            d = Delegate.Remove(d, handler);
            if (d == null)
            {
                events.Remove(eventType);
            }
            else
            {
                events[eventType] = d;
            }
        }
    }
}

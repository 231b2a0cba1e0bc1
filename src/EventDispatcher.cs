/*
 * Provides a process-wide event bus with two separate channels, UI and trigger. Each channel maps
 * an event name to one multicast EventHandler. Adding a listener combines it into that delegate
 * and removing one subtracts it, and the name is dropped once its last handler is gone. Invocation
 * runs synchronously and only while the channel's enable flag is on, with optional logging. Game
 * posts application pause and quit as trigger events.
 */
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// 事件   在各个界面或物体之间传递使用
/// </summary>
public class EventDispatcher
{
    /// <summary>
    /// Created eagerly; the constructor is private, so this is the only instance.
    /// </summary>
    public static EventDispatcher Instance = new EventDispatcher();
    public static bool EnableLog = false;
    /// <summary>
    /// Only eUIEvent and eTriggerEvent are added in the constructor, so any other RSEventType would
    /// throw KeyNotFoundException in the methods below.
    /// </summary>
    private Dictionary<RSEventType, Dictionary<string, EventHandler>> eventList = new Dictionary<RSEventType, Dictionary<string, EventHandler>>();
    public delegate void EventHandler(object data);
    private EventDispatcher()
    {
        this.eventList.Add(RSEventType.eUIEvent, new Dictionary<string, EventHandler>());
        this.eventList.Add(RSEventType.eTriggerEvent, new Dictionary<string, EventHandler>());
        this.EnableEventUI = true;
        this.EnableEventTrigger = true;
    }

    public bool EnableEventUI
    {
        get;
        set;
    }

    public bool EnableEventTrigger
    {
        get;
        set;
    }

    private void AddEventListener(RSEventType eventType, string eventName, EventHandler handler)
    {
        if (this.eventList[eventType].ContainsKey(eventName))
        {
            // Delegate.Combine appends, so adding the same handler twice makes it run twice per
            // invoke.
            this.eventList[eventType][eventName] = (EventHandler)System.Delegate.Combine(this.eventList[eventType][eventName], handler);
        }
        else
        {
            this.eventList[eventType].Add(eventName, handler);
        }
    }

    private void RemoveEventListener(RSEventType eventType, string eventName, EventHandler handler)
    {
        if (this.eventList[eventType].ContainsKey(eventName))
        {
            // Delegate.Remove takes out the last matching occurrence; a handler that was never
            // added leaves the delegate unchanged.
            this.eventList[eventType][eventName] = (EventHandler)System.Delegate.Remove(this.eventList[eventType][eventName], handler);
            if (this.eventList[eventType][eventName] == null)
            {
                // Dropping the empty entry keeps ContainsKey a correct test for whether a name has
                // any listeners.
                this.eventList[eventType].Remove(eventName);
            }
        }
    }

    private void RemoveEventListenerAll(RSEventType eventType, string eventName)
    {
        if (this.eventList[eventType].ContainsKey(eventName))
        {
            this.eventList[eventType].Remove(eventName);
        }
    }

    private bool InvokeEvent(RSEventType eventType, string eventName, object data)
    {
        if (this.eventList[eventType].ContainsKey(eventName))
        {
            // Handlers run in the order they were added. If one throws, the rest are skipped and
            // the exception reaches the caller.
            this.eventList[eventType][eventName].Invoke(data);
            if (EnableLog)
            {
                Debug.Log("DispatchEvent Success:" + eventName);
            }
            return true;
        }
        else
        {
            if (EnableLog)
            {
                Debug.Log("DispatchEvent Failed:" + eventName);
            }
            return false;
        }
    }

    public void AddListenerUI(string eventName, EventHandler handler)
    {
        this.AddEventListener(RSEventType.eUIEvent, eventName, handler);
    }

    public void RemoveListenerUI(string eventName, EventHandler handler)
    {
        this.RemoveEventListener(RSEventType.eUIEvent, eventName, handler);
    }

    public void RemoveListenerUIAll(string eventName)
    {
        this.RemoveEventListenerAll(RSEventType.eUIEvent, eventName);
    }

    public void InvokeUI(string eventName, object data)
    {
        // While disabled, events are dropped rather than queued, and the found or not-found result
        // of InvokeEvent is discarded.
        if (this.EnableEventUI)
        {
            this.InvokeEvent(RSEventType.eUIEvent, eventName, data);
        }
    }

    public void AddListenerTrigger(string eventName, EventHandler handler)
    {
        this.AddEventListener(RSEventType.eTriggerEvent, eventName, handler);
    }

    public void RemoveListenerTrigger(string eventName, EventHandler handler)
    {
        this.RemoveEventListener(RSEventType.eTriggerEvent, eventName, handler);
    }

    public void RemoveListenerTriggerAll(string eventName)
    {
        this.RemoveEventListenerAll(RSEventType.eTriggerEvent, eventName);
    }

    public void InvokeTrigger(string eventName, object data)
    {
        if (this.EnableEventTrigger)
        {
            this.InvokeEvent(RSEventType.eTriggerEvent, eventName, data);
        }
    }
    public void Clear()
    {
        // Only the inner dictionaries are cleared; both channels remain, so listeners can be added
        // again right away.
        foreach (var item in this.eventList.Values)
        {
            item.Clear();
        }
    }
}

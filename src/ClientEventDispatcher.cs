using System.Collections.Generic;

/// <summary>
/// Named events with object arguments. A listener added twice is kept once; listeners may add or
/// remove listeners while an event is being dispatched.
/// </summary>
public class ClientEventDispatcher
{
    private readonly Dictionary<string, List<ObjectDelegate>> mListeners = new Dictionary<string, List<ObjectDelegate>>();

    public void AddEventListener(string eventName, ObjectDelegate listener)
    {
        List<ObjectDelegate> list;
        if (!mListeners.TryGetValue(eventName, out list))
        {
            list = new List<ObjectDelegate>();
            mListeners[eventName] = list;
        }
        if (!list.Contains(listener))
        {
            list.Add(listener);
        }
    }

    public void RemoveEventListener(string eventName, ObjectDelegate listener)
    {
        List<ObjectDelegate> list;
        if (mListeners.TryGetValue(eventName, out list))
        {
            list.Remove(listener);
        }
    }

    public void DispatchEvent(string eventName, object args)
    {
        List<ObjectDelegate> list;
        if (!mListeners.TryGetValue(eventName, out list))
        {
            return;
        }
        foreach (ObjectDelegate listener in list.ToArray())
        {
            if (list.Contains(listener))
            {
                listener(args);
            }
        }
    }
}

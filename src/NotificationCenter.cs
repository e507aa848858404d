/*
 * Broadcasts by name. Components register under a message name, and posting that name calls the
 * method of the same name through SendMessage on each registered component's GameObject, passing a
 * Notification with the sender. One shared instance is made on first use of DefaultCenter.
 */
using System.Collections.Generic;
using UnityEngine;

public class NotificationCenter
{
    static NotificationCenter defaultCenter;

    public static NotificationCenter DefaultCenter
    {
        get
        {
            if (defaultCenter == null)
            {
                defaultCenter = new NotificationCenter();
            }
            return defaultCenter;
        }
    }

    Dictionary<string, List<Component>> observers = new Dictionary<string, List<Component>>();

    public void AddObserver(Component observer, string name)
    {
        if (!observers.ContainsKey(name))
        {
            observers.Add(name, new List<Component>());
        }
        // A component registers once per name, so one post reaches it once.
        if (!observers[name].Contains(observer))
        {
            observers[name].Add(observer);
        }
    }

    public void PostNotification(Component aSender, string aName)
    {
        List<Component> list;
        if (!observers.TryGetValue(aName, out list))
        {
            return;
        }
        // Destroyed components compare equal to null in Unity, so they are dropped here.
        list.RemoveAll(observer => observer == null);
        Notification notification = new Notification(aSender);
        // A copy is walked so that a handler which registers new observers during the post does
        // not break the loop.
        foreach (Component observer in list.ToArray())
        {
            if (observer != null)
            {
                observer.SendMessage(aName, notification, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    public class Notification
    {
        public Component sender;

        public Notification(Component aSender)
        {
            sender = aSender;
        }
    }
}

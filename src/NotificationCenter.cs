/*
 * Keeps one lazily created shared registry mapping each notification name to its observer
 * components, and delivers a post by wrapping sender, name and data in a Notification and sending
 * it to every live observer of that name. An observer only hears posts made after its AddObserver
 * call.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Posts named notifications to the components that registered for them. Each observer gets the
/// notification through a message of the same name, private handlers included.
/// </summary>
public class NotificationCenter
{
    private static NotificationCenter defaultCenter;
    /// <summary>
    /// Each list holds an observer at most once, since AddObserver checks Contains first.
    /// </summary>
    private Dictionary<string, List<Component>> observers = new Dictionary<string, List<Component>>();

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

    public void AddObserver(Component observer, string name)
    {
        if (!observers.ContainsKey(name))
        {
            observers[name] = new List<Component>();
        }
        if (!observers[name].Contains(observer))
        {
            observers[name].Add(observer);
        }
    }

    public void PostNotification(Component sender, string name)
    {
        PostNotification(sender, name, null);
    }

    public void PostNotification(Component sender, string name, Hashtable data)
    {
        List<Component> list;
        // A name nobody registered for sends nothing and builds no Notification.
        if (!observers.TryGetValue(name, out list))
        {
            return;
        }
        Notification note = new Notification(sender, name, data);
        // Observers destroyed since they registered are dropped.
        list.RemoveAll(observer => observer == null);
        // Loops over a copy, so a handler that registers for the same name mid-delivery does not
        // break the loop; the newcomer is reached from the next post.
        foreach (Component observer in list.ToArray())
        {
            // Observers with no method of that name are skipped without an error.
            observer.SendMessage(name, note, SendMessageOptions.DontRequireReceiver);
        }
    }

    public class Notification
    {
        public Component sender;
        public string name;
        public Hashtable data;

        public Notification(Component sender, string name, Hashtable data)
        {
            this.sender = sender;
            this.name = name;
            this.data = data;
        }
    }
}

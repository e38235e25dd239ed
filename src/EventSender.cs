// Plain singleton that relays the sign-in, skin and start-game button events.
using System;

/// <summary>
/// Created on first access to Instance and kept for the rest of the run.
/// </summary>
public class EventSender
{
    private static EventSender instance;
    public static EventSender Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new EventSender();
            }
            return instance;
        }
    }

    public event EventHandler SignSelectEvent;
    public event EventHandler SkinSelectEvent;
    public event EventHandler StartGameEvent;

    public void TriggerSignSelectEvent(object sender, EventArgs args)
    {
        // Raising an event with no subscribers does nothing, because of the null check.
        if (SignSelectEvent != null)
        {
            SignSelectEvent(sender, args);
        }
    }

    public void TriggerSkinSelectEvent(object sender, EventArgs args)
    {
        // Passes the caller's sender and args through unchanged to every SkinSelectEvent handler.
        if (SkinSelectEvent != null)
        {
            SkinSelectEvent(sender, args);
        }
    }

    public void TriggerStartGameEvent(object sender, EventArgs args)
    {
        // Handlers run synchronously in subscription order before this method returns.
        if (StartGameEvent != null)
        {
            StartGameEvent(sender, args);
        }
    }
}

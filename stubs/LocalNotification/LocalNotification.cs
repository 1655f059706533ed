// Stand-in for the Android local notification plugin (LocalNotification): keeps the scheduled notifications, cancels by id.
using System.Collections.Generic;
using UnityEngine;

public static class LocalNotification
{
	public class Action
	{
		public string Identifier;
		public bool Foreground = true;
		/// <summary>
		/// Only the identifier is kept; the title and the handler are dropped, where the plugin
		/// stores them on the action.
		/// </summary>
		public Action(string identifier, string title, MonoBehaviour handler) { Identifier = identifier; }
	}

	public class Scheduled
	{
		public int Id;
		public long Delay, Repeat;
		public string Title, Message;
		public Action[] Actions;
	}

	public static List<Scheduled> Notifications { get; private set; } = new List<Scheduled>();

	static LocalNotification()
	{
		Engine.Resetting += () => Notifications.Clear();
	}

	static void Add(int id, long delayMs, long repeatMs, string title, string message, Action[] actions)
	{
		Notifications.RemoveAll(n => n.Id == id);
		Notifications.Add(new Scheduled { Id = id, Delay = delayMs, Repeat = repeatMs, Title = title, Message = message, Actions = actions });
		Engine.Tell("notification " + id + " in " + delayMs + " ms" + (repeatMs > 0 ? " every " + repeatMs + " ms" : "") + ": " + title + " - " + message);
	}

	/// <summary>
	/// Colour, sound, vibration, lights and icons are ignored, and nothing is shown; the call is
	/// recorded and reported as text.
	/// </summary>
	public static void SendNotification(int id, long delayMs, string title, string message, Color32 bgColor, bool sound = true, bool vibrate = true, bool lights = true, string bigIcon = "", string soundName = null, params Action[] actions)
	{
		Add(id, delayMs, 0, title, message, actions);
	}

	public static void SendRepeatingNotification(int id, long delayMs, long timeoutMs, string title, string message, Color32 bgColor, bool sound = true, bool vibrate = true, bool lights = true, string bigIcon = "")
	{
		Add(id, delayMs, timeoutMs, title, message, null);
	}

	public static void CancelNotification(int id)
	{
		Notifications.RemoveAll(n => n.Id == id);
		Engine.Tell("notification " + id + " cancelled");
	}

	public static void ClearNotifications()
	{
		Notifications.Clear();
		Engine.Tell("notifications cleared");
	}
}

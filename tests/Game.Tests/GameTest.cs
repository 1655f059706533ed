// The tests' base: each test starts the host anew, with the engine, the stand-ins and the game's
// static state back where a fresh start has them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Host;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	public abstract class GameTest
	{
		static Dictionary<FieldInfo, object> initial;

		protected GameTest()
		{
			Start("player@example.com");
		}

		// Starts the game in the title scene; account null: no Google account signed in.
		protected static void Start(string account, string data = null)
		{
			Environment.SetEnvironmentVariable("PLAY_GAMES_ACCOUNT", account);
			Environment.SetEnvironmentVariable("GAMESPARKS_DATA", data);
			Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", null);
			CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
			ResetGameStatics();
			App.Start();
		}

		protected static string Run(params string[] commands)
		{
			return string.Concat(commands.Select(App.Run));
		}

		protected static GameObject Find(string path)
		{
			return App.Find(path);
		}

		protected static T Get<T>(string path) where T : Component
		{
			return App.Find(path).GetComponent<T>();
		}

		protected static string Label(string path)
		{
			return Get<UILabel>(path).text;
		}

		protected static bool Active(string path)
		{
			return Find(path).activeInHierarchy;
		}

		// From the title to the lobby by the touch screen.
		protected static void ToLobby()
		{
			Run("frames 100", "click TouchScreen", "frames 60");
			Assert.Equal("Lobby", SceneManager.GetActiveScene().name);
		}

		// The text of the newest alarm in the lobby's alarm popup.
		protected static string Alarm()
		{
			Transform panel = Find("PopAlarm").transform;
			Assert.True(panel.gameObject.activeInHierarchy && panel.childCount > 0, "no alarm shown");
			return panel.GetChild(panel.childCount - 1).Find("comment").GetComponent<UILabel>().text;
		}

		static void ResetGameStatics()
		{
			bool first = initial == null;
			if (first)
				initial = new Dictionary<FieldInfo, object>();
			foreach (Type type in typeof(MainManager).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters))
				foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsLiteral || f.IsInitOnly)
						continue;
					if (first)
						initial[f] = Copy(f.GetValue(null));
					else
						f.SetValue(null, Copy(initial[f]));
				}
		}

		static object Copy(object value)
		{
			if (value is Array array)
				return array.Clone();
			if (value is ICollection && value.GetType().IsGenericType)
				return Activator.CreateInstance(value.GetType(), value);
			return value;
		}
	}
}

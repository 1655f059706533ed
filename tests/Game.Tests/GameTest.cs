// The tests' base: each test starts the host anew, with the engine, the stand-ins and the game's
// static state back where a fresh start has them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Host;
using UnityEngine;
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

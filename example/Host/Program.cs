// Starts the game in its title scene and reads one host command a line from standard input.
using System;

namespace Host
{
	public static class Program
	{
		public static void Main()
		{
			App.Start();
			foreach (string told in UnityEngine.Engine.Told)
				Console.WriteLine(told);
			string line;
			while ((line = Console.ReadLine()) != null)
				Console.Write(App.Run(line));
		}
	}
}

// The title scene: boot and sign-in chain, guest login, the GameSparks platform and RT helpers, session end.
using System.IO;
using GameSparks;
using GameSparks.Core;
using GameSparks.Platforms;
using GameSparks.RT;
using Newtonsoft.Json.Linq;
using TapjoyUnity;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// Boots the title scene under the GameTest harness and checks the sign-in chain: the order of
	/// backend requests, the user, weapon and message data loaded from them, and which alarm or
	/// touch screen ends up active. Some tests restart the game with a changed copy of the backend
	/// data, or with no account, to show how a missing section, an old version or a failed sign-in
	/// alters the chain. The file also covers the preview-mode label, vector reads in RT data and
	/// the session-end alarm.
	/// </summary>
	public class TitleTests : GameTest
	{
		// Starts again on a copy of the backend data changed by `change`.
		static void StartWith(string account, System.Action<JObject> change)
		{
			// A deep clone leaves the shared backend data untouched; the changed copy goes to a
			// temp file with a unique name, and Start loads it.
			JObject data = (JObject)Backend.Data.DeepClone();
			change(data);
			string file = Path.Combine(Path.GetTempPath(), "tests-a-backend-" + System.Guid.NewGuid().ToString("N") + ".json");
			File.WriteAllText(file, data.ToString());
			Start(account, file);
		}

		// J1: boot and sign-in chain
		[Fact]
		public void J1_BootAndSignInChain()
		{
			Run("frames 60");
			Assert.NotNull(Get<DefaultPlatform>("GameSparksUnity"));
			Assert.True(GS.Available);
			// Requests go out in this fixed order: device auth, platform connect, version check,
			// balance, then user data.
			Assert.Equal(new[] { "DeviceAuthenticationRequest", "GooglePlayConnectRequest", "CheckVersion", "checkBalance", "GetUserData" }, Backend.Received);
			Assert.Equal("player-0001", Tapjoy.UserId);
			Assert.Equal("player", GoogleManager.Instance.userName);
			Assert.Equal(16, GlobalInfo.characterList.Count);
			Assert.Equal(31, GlobalInfo.weaponList.Count);
			Assert.Equal("handgun", GlobalInfo.weaponList[4].weaponName);
			MainManager main = MainManager.instance;
			Assert.True(main.version.result);
			Assert.Equal(500, main.gameUser.gem);
			Assert.Equal("charac2", main.gameUser.rotationCha);
			Assert.Equal(3, main.gameInven["weapon1"]);
			Assert.StartsWith("Welcome", main.gameMgs["msg1"]);
			Assert.True(Active("TouchScreen"));
			// A good boot ends on TouchScreen with neither alarm up.
			Assert.False(Active("UpdateAlarm") || Active("IntroAlarm"));
		}

		// J2: guest login
		[Fact]
		public void J2_GuestLogin()
		{
			Run("frames 60", "click TouchScreen", "frames 1");
			// The guest nickname is 2 to 6 lowercase letters or digits.
			Assert.Matches("^[a-z0-9]{2,6}$", MainManager.instance.userNickName);
			Assert.Equal("login", SoundManager.instance.AS[1].clip.name);
			Assert.True(SoundManager.instance.AS[1].isPlaying);
			Assert.Equal("Lobby", SceneManager.GetActiveScene().name);
			Assert.NotNull(Find("UI Root/Status"));
		}

		// J26: GameSparks platform and RT helpers
		[Fact]
		public void J26_GameSparksPlatformAndRTHelpers()
		{
			Run("frames 60");
			Assert.NotNull(Get<DefaultPlatform>("GameSparksUnity"));
			Assert.True(GS.Available);
			Assert.Contains("GameSparks Preview mode", GUILayout.Drawn);
			// Clearing PreviewBuild hides the preview label on the next frame.
			GameSparksSettings.PreviewBuild = false;
			Run("frames 1");
			Assert.DoesNotContain("GameSparks Preview mode", GUILayout.Drawn);

			// Each index keeps its own vector; a Vector2 read of index 2 returns the first two
			// parts of the stored Vector3, while reading a larger vector from a smaller slot, or
			// reading an empty index, gives null.
			RTData data = new RTData().SetVector2(1, new Vector2(1, 2)).SetVector3(2, new Vector3(3, 4, 5)).SetVector4(3, new Vector4(6, 7, 8, 9));
			Assert.Equal(new Vector2(1, 2), data.GetVector2(1));
			Assert.Equal(new Vector3(3, 4, 5), data.GetVector3(2));
			Assert.Equal(new Vector4(6, 7, 8, 9), data.GetVector4(3));
			Assert.Equal(new Vector2(3, 4), data.GetVector2(2));
			Assert.Null(data.GetVector3(1));
			Assert.Null(data.GetVector4(2));
			Assert.Null(data.GetVector2(4));
		}

		// J27: session terminated
		[Fact]
		public void J27_SessionTerminated()
		{
			// A session end during boot is not shown; once the game has booted, a second one opens
			// SessionAlarm, whose OK button quits.
			Run("endsession", "frames 60");
			Assert.False(Active("SessionAlarm"));
			Run("endsession", "frames 2");
			Assert.True(Active("SessionAlarm"));
			Assert.EndsWith("quit", Run("click SessionAlarm/btn_ok").TrimEnd());
		}

		[Fact]
		public void SignInFailsWithoutAccountAndTheVersionCheckStillRuns()
		{
			// Without an account, the platform connect request is skipped and the rest of the
			// chain still runs.
			Start(null);
			Run("frames 60");
			Assert.Null(GoogleManager.Instance.userName);
			Assert.DoesNotContain("GooglePlayConnectRequest", Backend.Received);
			Assert.Equal(new[] { "DeviceAuthenticationRequest", "CheckVersion", "checkBalance", "GetUserData" }, Backend.Received);
			Assert.Contains(Engine.Told, l => l.Contains("Failed to sign in"));
			Assert.True(Active("TouchScreen"));
		}

		[Fact]
		public void OldVersionShowsUpdateAlarmWhoseButtonOpensTheBackendUrl()
		{
			// A backend current version of 3 marks the client as old: the chain stops before
			// checkBalance, and OK opens the backend's url.
			StartWith("player@example.com", d => d["version"] = new JObject { ["current"] = "3", ["url"] = "https://store.example/new" });
			Run("frames 60");
			Assert.True(Active("UpdateAlarm"));
			Assert.False(MainManager.instance.version.result);
			Assert.DoesNotContain("checkBalance", Backend.Received);
			Assert.False(Active("TouchScreen"));
			Assert.Contains("open url: https://store.example/new", Run("click UpdateAlarm/btn_ok"));
		}

		[Theory]
		[InlineData("player")]
		[InlineData("version")]
		[InlineData("weapons")]
		[InlineData("notices")]
		public void ErrorAnswerToDeviceAuthVersionCheckBalanceOrUserDataShowsIntroAlarm(string section)
		{
			// Removing one section makes its request answer with an error, which stops the chain
			// at IntroAlarm.
			StartWith("player@example.com", d => d.Remove(section));
			Run("frames 60");
			Assert.True(Active("IntroAlarm"));
			Assert.False(Active("TouchScreen"));
			Assert.False(Active("UpdateAlarm"));
		}
	}
}

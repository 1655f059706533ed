// The lobby's options, nickname, coupon, leaderboard, quit and notifications, and the loading screen: jobs J17 to J21, J23.
using System.Collections.Generic;
using System.Linq;
using GameSparks;
using GooglePlayGames;
using TapjoyUnity;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// Drives the lobby through the GameTest harness: each test reaches the lobby with ToLobby,
	/// feeds scripted input to Run, then reads labels, widget state, the backend's stored data and
	/// library recorders to check the options, nickname, coupon, leaderboard, pause, quit and
	/// loading-scene behaviour. Run returns the text the game logged, so tests search it for opened
	/// links, ads and quit. The backend data these tests rely on gives the player 500 gems and no
	/// nickname.
	/// </summary>
	public class OptionsTests : GameTest
	{
		/// <summary>
		/// Uses activeSelf, so an object counts as shown when its own flag is on, even if a parent
		/// is hidden.
		/// </summary>
		static bool Shown(string path) { return Find(path).activeSelf; }

		// J17: the option popup shows the ids; the sound, effect and notification toggles switch volumes, icons and push.
		[Fact]
		public void J17_Options()
		{
			ToLobby();
			Run("click BtnOption");
			Assert.True(Shown("PopOption"));
			Assert.Equal("player-0001", Label("UserID"));
			Assert.Equal("닉네임을 입력해 주세요", Label("NickName"));
			AudioSource[] audio = SoundManager.instance.AS;
			// Background music (AS[0]) starts at half volume; the first sound click mutes it and
			// the second sets it to full volume 1, not back to 0.5.
			Assert.Equal(0.5f, audio[0].volume);

			Run("click BtnSound");
			Assert.Equal(0f, audio[0].volume);
			Assert.True(Shown("SoundOff") && !Shown("SoundOn"));
			Run("click BtnSound");
			Assert.Equal(1f, audio[0].volume);
			Assert.True(Shown("SoundOn") && !Shown("SoundOff"));

			// Only one effect click is made, so AS[1] is left muted.
			Run("click BtnEffet");
			Assert.Equal(0f, audio[1].volume);
			Assert.True(Shown("EffetOff") && !Shown("EffetOn"));

			// The notification toggle flips the offerwall library's push flag together with its
			// two icons.
			Run("click BtnNotif");
			Assert.True(Tapjoy.PushDisabled);
			Assert.True(Shown("NotificationOff") && !Shown("NotificationOn"));
			Run("click BtnNotif");
			Assert.False(Tapjoy.PushDisabled);
			Assert.True(Shown("NotificationOn") && !Shown("NotificationOff"));
		}

		// J18: a free nickname of 8 characters is saved on the backend and shown.
		[Fact]
		public void J18_Nickname()
		{
			ToLobby();
			// The three frames give the backend time to answer before the checks run.
			Run("click BtnOption", "type NickInput hero1234", "click BtnNickCheck", "frames 3");
			Assert.Equal("설정이 완료 되었습니다.", Alarm());
			Assert.Equal("hero1234", Label("NickName"));
			Assert.Equal("hero1234", MainManager.instance.gameUser.nickName);
			Assert.Equal("hero1234", (string)Backend.Data["player"]["nickName"]);
		}

		[Fact]
		public void Nickname_TooLongOrTakenIsRefused()
		{
			ToLobby();
			// Nine characters is over the eight-character limit, so the input shows the limit
			// message and the pending nickname is not set.
			Run("click BtnOption", "type NickInput abcdefghi", "click BtnNickCheck", "frames 3");
			Assert.Equal("입력값을 넘었습니다.", Get<UIInput>("NickInput").label.text);
			Assert.NotEqual("abcdefghi", PopUpManager.instance.naick);

			// The backend data treats Taken as already in use, so the nickname stays empty both
			// locally and on the backend.
			Run("type NickInput Taken", "click BtnNickCheck", "frames 3");
			Assert.Equal("이미 사용중인 닉네임 입니다.", Alarm());
			Assert.Equal("", MainManager.instance.gameUser.nickName);
			Assert.Equal("닉네임을 입력해 주세요", Label("NickName"));
			Assert.Equal("", (string)Backend.Data["player"]["nickName"]);
		}

		// J19: a valid coupon adds its gems.
		[Fact]
		public void J19_Coupon()
		{
			ToLobby();
			Run("click BtnOption", "type CouponInput WELCOME100", "click BtnCoupon", "frames 3");
			Assert.Equal("100잼을 얻었습니다.", Alarm());
			// The 500 starting gems plus the coupon's 100 give 600, on both the status bar and the
			// backend.
			Assert.Equal("600", Label("UI Root/Status/Gem"));
			Assert.Equal(600, (int)Backend.Data["player"]["gem"]);
		}

		[Fact]
		public void Coupon_TooLongUnknownOrUsedIsRefused()
		{
			ToLobby();
			// WELCOME100XYZ is 13 characters and is stopped before any request, leaving copon
			// null, while ABCDEFGHIJKL is 12 characters and reaches the backend, so the limit lies
			// between those two lengths.
			Run("click BtnOption", "type CouponInput WELCOME100XYZ", "click BtnCoupon", "frames 3");
			Assert.Equal("입력값을 넘었습니다.", Get<UIInput>("CouponInput").label.text);
			Assert.Null(PopUpManager.instance.copon);

			Run("type CouponInput ABCDEFGHIJKL", "click BtnCoupon", "frames 3");
			Assert.Equal("존재하지 않는 쿠폰입니다.", Alarm());

			// GEMS500 is redeemed twice: the first use adds 500 to the starting 500 for 1000, and
			// the second is refused while the total holds.
			Run("type CouponInput GEMS500", "click BtnCoupon", "frames 3", "click BtnCoupon", "frames 3");
			Assert.Equal("이미 사용한 쿠폰입니다.", Alarm());
			Assert.Equal("1000", Label("UI Root/Status/Gem"));
		}

		// J20: the total kills go to the leaderboard, which is shown.
		[Fact]
		public void J20_Leaderboard()
		{
			// Set before ToLobby so that the loaded user data carries the 42 kills to be posted.
			Backend.Data["player"]["totalKill"] = 42;
			ToLobby();
			string said = Run("click BtnLeaderboard");
			Assert.Equal(42, PlayGamesPlatform.Scores["LEADERBOARD_ID"]);
			Assert.Contains("leaderboard LEADERBOARD_ID: player 42", said);
		}

		// J21: volumes and notification setting come from prefs; Escape, pause/resume, quit, notifications and links.
		[Fact]
		public void J21_QuitHomeNotifications()
		{
			// Prefs set before the lobby loads are applied to both audio sources and to the
			// notification icon.
			PlayerPrefs.SetFloat("BGM", 0f);
			PlayerPrefs.SetFloat("Effet", 0.25f);
			PlayerPrefs.SetString("Notification", "FALSE");
			ToLobby();
			Assert.Equal(0f, SoundManager.instance.AS[0].volume);
			Assert.Equal(0.25f, SoundManager.instance.AS[1].volume);
			Assert.True(Shown("NotificationOff"));

			// Holding Escape for one second opens the logout popup, and Cancel closes it.
			Run("hold Escape 1");
			Assert.True(Shown("PopLogout"));
			Run("click BtnCancel");
			Assert.False(Shown("PopLogout"));

			// With notifications off, pausing schedules nothing; after turning them on and the
			// music back to full (0 becomes 1), pausing saves the prefs and schedules exactly one
			// free-box notice due in 55 to 60 seconds, which resuming cancels as id 1.
			Run("pause true");
			Assert.Empty(LocalNotification.Notifications);
			Run("click BtnOption", "click BtnNotif", "click BtnSound", "pause true");
			Assert.Equal(1f, PlayerPrefs.GetFloat("BGM"));
			Assert.Equal(0.25f, PlayerPrefs.GetFloat("Effet"));
			Assert.Equal("TRUE", PlayerPrefs.GetString("Notification"));
			LocalNotification.Scheduled box = LocalNotification.Notifications.Single();
			Assert.Equal("무료 박스를 확인하세요.", box.Message);
			Assert.InRange(box.Delay, 55000, 60000);
			Assert.Contains("notification 1 cancelled", Run("pause false"));

			Assert.Contains("Got action foreground", Run("send MainManager OnAction foreground"));
			// OneTimeWithActions and Repeating both reuse id 1, so Single by id finds the latest
			// one; Stop then leaves only ids 0 and 2, the big-icon notice included.
			Run("send MainManager OneTimeWithActions");
			Assert.Equal(new[] { "background", "foreground" }, LocalNotification.Notifications.Single(n => n.Id == 1).Actions.Select(a => a.Identifier));
			Run("send MainManager Repeating");
			Assert.Equal(60000, LocalNotification.Notifications.Single(n => n.Id == 1).Repeat);
			MainManager.instance.OneTimeBigIcon(2, 1000, "t", "m");
			Run("send MainManager Stop");
			Assert.Equal(new[] { 0, 2 }, LocalNotification.Notifications.Select(n => n.Id).OrderBy(i => i));

			// The final Escape hold and Quit click make the quit line the last thing logged.
			string said = Run("click BtnKakao", "click BtnKaStory", "send MainManager Url", "hold Escape 1", "click BtnQuit");
			Assert.Contains("open url: http://channel.example/_home", said);
			Assert.Contains("open url: https://story.example/ch/game", said);
			Assert.Contains("open url: https://store.example/app/update", said);
			Assert.EndsWith("quit", said.TrimEnd());
		}

		// J23: the loading bar follows the async load, then shows 1, and the target scene opens.
		[Fact]
		public void J23_LoadingScreen()
		{
			// One hundred frames let the title settle before LoadingScene is sent.
			Run("frames 100", "send Loader LoadingScene", "frames 1");
			Assert.Equal("Loading", SceneManager.GetActiveScene().name);
			List<float> bar = new List<float>();
			// Samples the bar once per frame for at most 20 frames and stops when the lobby takes
			// over; the samples must include a value strictly between 0 and 1, end at 1 and never
			// decrease.
			for (int i = 0; i < 20 && SceneManager.GetActiveScene().name == "Loading"; i++)
			{
				bar.Add(Get<UISlider>("UI Root/LoadingBar").value);
				Run("frames 1");
			}
			Assert.Equal("Lobby", SceneManager.GetActiveScene().name);
			Assert.Contains(bar, v => v > 0f && v < 1f);
			Assert.Equal(1f, bar.Last());
			Assert.Equal(bar.OrderBy(v => v), bar);
		}
	}
}

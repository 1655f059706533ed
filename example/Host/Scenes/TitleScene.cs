// The title scene (build index 0): the GameSparks platform and gateway with its alarms, the managers that live on
// across scenes, the title animation and the touch screen that logs in, wired as the editor would.
using System;
using UnityEngine;
using static Host.Build;
using Spine.Unity;

namespace Host
{
	public static class TitleScene
	{
		public static void Build()
		{
			Obj("GameSparksUnity", null).AddComponent<GameSparksUnity>();
			GameSparksNetwork net = Obj("GameSparksNetwork", null).AddComponent<GameSparksNetwork>();
			Obj("GoogleManager", null).AddComponent<GoogleManager>();
			Obj("AdsMgr", null).AddComponent<AdsMgr>().IsTestMode = true;
			Obj("IAPManager", null).AddComponent<IAPManager>();
			MainManager main = Obj("MainManager", null).AddComponent<MainManager>();

			// The gateway's alarms (they go along with it across scenes): update, server error, session terminated.
			net.alarm = Popup("UpdateAlarm", net.gameObject, "btn_ok", main, "Url");
			net.intro_alarm = Popup("IntroAlarm", net.gameObject, "btn_ok", net, "offobj");
			net.alarm_message = Popup("SessionAlarm", net.gameObject, "btn_ok", main, "Quit");

			// Music on AS[0], effects on AS[1]; AC holds the numbered clips, then one per SoundManager.Effects name.
			SoundManager sound = Obj("SoundManager", null).AddComponent<SoundManager>();
			sound.AS = new[] { sound.gameObject.AddComponent<AudioSource>(), sound.gameObject.AddComponent<AudioSource>() };
			sound.AS[0].loop = true;
			string[] clips = { "bgm_title", "bgm_lobby", "bgm_game", "bgm_lobby_short", "box_open", "button_close", "button_select",
				"weapon_unequip", "login", "button_etc", "popup", "weapon_change", "roll" };
			int count = clips.Length;
			foreach (int e in Enum.GetValues(typeof(SoundManager.Effects)))
				count = Math.Max(count, e + 1);
			sound.AC = new AudioClip[count];
			for (int i = 0; i < count; i++)
				sound.AC[i] = AudioClip.Create(i < clips.Length ? clips[i] : "sfx_" + Enum.GetName(typeof(SoundManager.Effects), i), 44100, 1, 44100, false);

			LoginManager login = Obj("LoginManager", null).AddComponent<LoginManager>();
			Obj("Loader", null).AddComponent<Loader>().SceneName = "Lobby";

			GameObject title = Obj("Title", null);
			title.AddComponent<SkeletonAnimation>().skeletonDataAsset = new SkeletonDataAsset();
			title.AddComponent<TitleAnimation>();

			// Shown once the user data is in: a tap logs in as a guest.
			GameObject touch = Button("TouchScreen", null, login, "Login");
			net.touchScreen = touch;
			touch.SetActive(false);
		}
	}
}

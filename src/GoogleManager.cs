/*
 * Signs the player into Google Play Games and, on success, passes the user name and server auth
 * code to GameSparksNetwork to log in. When sign-in fails or no user data comes back, it runs
 * GameSparksNetwork's game version check instead. One persistent instance is kept across scene
 * loads, and Instance finds or creates it lazily. Authenticate uses a flag to block repeated calls
 * until its callback runs, then stores the id and name and waits frame by frame for the email.
 * Leaderboard helpers open the platform UI and report the total kill count.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;

using GameSparks.Api;
using GameSparks.Core;
using GameSparks.Realtime;
using GameSparks.Api.Messages;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

public class GoogleManager : MonoBehaviour {
	private static GoogleManager m_inst = null;
	/// <summary>
	/// Returns the scene's existing component if there is one, or else creates a new GameObject to
	/// host it, so callers get a non-null instance.
	/// </summary>
	public static GoogleManager Instance {
		get {
			if (m_inst == null) {
				m_inst = FindObjectOfType<GoogleManager> ();
				if (m_inst == null) {
					GameObject go = new GameObject ("GoogleManager");
					m_inst = go.AddComponent<GoogleManager> ();
				}
			}
			return m_inst;
		}
	}

	private void Awake ()
	{
		// A copy that arrives with a later scene destroys its own GameObject, so the first
		// registered instance is the one that stays.
		if (m_inst==null) {
			m_inst = this;
		} else if (m_inst!=this){
			Destroy (gameObject);
		}
		GameObject.DontDestroyOnLoad (gameObject);
	}



	private bool mAuthenticating = false;

	public string userId;
	public string userName;
	public string userEmail;

	public void Authenticate() {
		if (Authenticated || mAuthenticating) {
			Debug.LogWarning("Ignoring repeated call to Authenticate().");
			return;
		}

		// Enable/disable logs on the PlayGamesPlatform
		PlayGamesPlatform.DebugLogEnabled = true;

		PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()
			.RequestServerAuthCode(false)
			.RequestIdToken()
		 	.RequestEmail()
			.Build();

		PlayGamesPlatform.InitializeInstance(config);
		PlayGamesPlatform.Activate();
		mAuthenticating = true;
		// The flag is cleared first in the callback, whether sign-in succeeded or not, so a failed
		// attempt can be started again.
		Social.localUser.Authenticate((bool success) => {
			mAuthenticating = false;
			if (success) {
				ILocalUser u = GetUserData();
				if (u == null)
				{
					Debug.LogErrorFormat("!! SignInCallback Error Null MainPlayer Data: ");
					GameSparksNetwork.instance.gameVersionCheck ();
				}
				else
				{
					string msg = string.Format("UserData :D {0}, {1}", u.id, u.userName);

					userId 		= u.id;
					userName 	= u.userName;
					Debug.LogFormat("SignInCallback MainPlayer Data : {0} ", msg);
					// The PlayGamesPlatform is authenticated and the user can access their server auth code.
					string authCode = PlayGamesPlatform.Instance.GetServerAuthCode();
					GameSparksNetwork.instance.GooglePlayConnectRequest(userName, authCode);
					getAccessToken();
					StartCoroutine (GetEmail ());
				}
			}
			else
			{
				GameSparksNetwork.instance.gameVersionCheck();

				Debug.LogWarning("Failed to sign in with Google Play Games.");
			}
		});
	}

	public bool Authenticating { get { return mAuthenticating; } }

	public bool Authenticated { get { return Social.Active.localUser.authenticated; } }

	public void SignOut() {
		((PlayGamesPlatform) Social.Active).SignOut();
	}

	public ILocalUser GetUserData() {
		if (Authenticated) {
			return Social.localUser;
		} else {
			return null;
		}
	}

	private IEnumerator GetEmail() {
		// Checks once per frame and keeps waiting until the platform fills in a non-empty email
		// before storing it.
		while (string.IsNullOrEmpty(((PlayGamesLocalUser) Social.localUser).Email)) {
			yield return null;
		}

		userEmail = ((PlayGamesLocalUser) Social.localUser).Email;
	}

	public void getAccessToken(){
		if(PlayGamesPlatform.Instance.localUser.authenticated){
			string idToken = ((PlayGamesLocalUser) Social.localUser).GetIdToken (); 
			string authCode = PlayGamesPlatform.Instance.GetServerAuthCode();
		}else{
		}
	}

	private IEnumerator GetAccessToken() {
		while (string.IsNullOrEmpty(((PlayGamesLocalUser) Social.localUser).GetIdToken())) {
			yield return null;
		}

		string accessToken = ((PlayGamesLocalUser) Social.localUser).GetIdToken();
	}

	public void Leaderboard(){
		Social.ShowLeaderboardUI ();
	}

	public void LeaderboardStage(string id) {
		// The total kill count, cast to long, is the submitted score, and the result callback does
		// nothing with the outcome.
		long score = (long)MainManager.instance.gameUser.totalKill;

		Social.ReportScore(score, id, (bool success) => {
		});
	}

}

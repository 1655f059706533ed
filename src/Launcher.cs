/*
 * Connects the lobby to Photon and puts the player into a random room of up to eight players,
 * creating one when none can be joined. Once in the room it loads the LostWeapon scene. Start also
 * warms up the Spine skeleton of each hero asset behind a progress bar. The isConnecting flag set
 * by StartGame lets OnConnectedToMaster join a room only after the player has asked to play.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using Spine.Unity;

public class Launcher : Photon.PunBehaviour
{
    public static Launcher instance;
    private string gameVersion;
    public UISlider progress;
    public GameObject dataLoader;
    public GameObject loading;
    public LobbyPlayer player;
    private bool isConnecting;

    private void Start()
    {
        // The app version serves as the Photon game version, so only clients built with the same
        // version are matched together.
        gameVersion = Application.version;
        PhotonNetwork.automaticallySyncScene = true;
        PhotonNetwork.playerName = MainManager.instance.gameUser.nickName;
        SoundManager.instance.AS[0].clip = SoundManager.instance.AC[1];
        SoundManager.instance.AS[0].Play();

        StartCoroutine(LoadSkeletonData());
    }

    public void StartGame()
    {
        PhotonNetwork.playerName = MainManager.instance.gameUser.nickName;
        loading.SetActive(true);
        isConnecting = true;
        if (PhotonNetwork.connected)
        {
            PhotonNetwork.JoinRandomRoom();
        }
        else
        {
            PhotonNetwork.ConnectUsingSettings(gameVersion);
        }
    }

    IEnumerator LoadSkeletonData()
    {
        foreach (GameObject body in player.HeroAssets)
        {
            body.GetComponent<SkeletonAnimation>().Initialize(false);
            // Each skeleton adds 1/15 to the bar, so fifteen assets fill it.
            progress.value += (1f / 15);
            yield return new WaitForEndOfFrame();
        }
        dataLoader.SetActive(false);
    }


    public override void OnConnectedToMaster()
    {
        if (isConnecting)
            PhotonNetwork.JoinRandomRoom();
    }
    public override void OnDisconnectedFromPhoton()
    {
        isConnecting = false;
    }
    public override void OnPhotonRandomJoinFailed(object[] codeAndMsg)
    {
        RoomOptions ro = new RoomOptions();
        ro.maxPlayers = 8;
        // A null name lets the server assign one to the new room.
        PhotonNetwork.CreateRoom(null, ro, null);
    }
    public override void OnJoinedRoom()
    {
        SceneManager.LoadScene("LostWeapon");
    }
}

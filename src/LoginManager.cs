/*
 * Appends two to six random lowercase letters or digits to NickName, stores the result on
 * MainManager, plays sound clip 8 on source 1 and loads the Lobby scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LoginManager : MonoBehaviour
{

	public static LoginManager instance;

	public string NickName;

    public void Login()
    {
		string allowedChars = "abcdefghijklmnopqrstuvwxyz0123456789";
		// The integer Random.Range excludes its upper bound, so the length is 2 to 6.
		int length = Random.Range (2, 7);
		for(int i = 0; i < length; i++)
			NickName += allowedChars[Random.Range(0, allowedChars.Length)];
		if(NickName.Length>0)
		{
			MainManager.instance.userNickName = NickName;
			SoundManager.instance.AS[1].clip = SoundManager.instance.AC[8];
			SoundManager.instance.AS[1].Play ();
			SceneManager.LoadScene("Lobby");
		}
    }
}

/*
 * Loader stores the target scene name in the static Loading.SceneName and opens the Loading scene,
 * whose Loading component then loads the target asynchronously behind a progress slider.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class LTEvent
{
    public int id;
    public object data;


    public LTEvent(int id, object data)
    {
        this.id = id;
        this.data = data;
    }
}



public class Loader : MonoBehaviour {
	
	public string SceneName; // 불러올 씬 이름
	
    public void LoadingScene()
    {
        Loading.SceneName = SceneName;
        SceneManager.LoadScene("Loading");
    }
}


public class Loading : MonoBehaviour {
	public UISlider progress;
	public static string SceneName;

	private AsyncOperation oper; 
	
	void Start () {
		StartCoroutine (StartLoader());
	}

    IEnumerator StartLoader()
    {
        oper = SceneManager.LoadSceneAsync(SceneName);
        // While activation is held back, Unity stops the reported progress at 0.9 and isDone stays
        // false, so the loop breaks at 0.9 and activation is released afterwards.
        oper.allowSceneActivation = false;
        yield return new WaitForEndOfFrame();
        while (!oper.isDone)
        {
            progress.value = oper.progress;
            yield return new WaitForEndOfFrame();
            if (oper.progress >= 0.9f)
                break;
        }
        progress.value = 1.0f;
        oper.allowSceneActivation = true;
	}
	
}

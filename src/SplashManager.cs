/*
 * Loads the next scene by build index and shows its progress on a slider. DontDestroyOnLoad keeps
 * this object alive so Update can follow the load. Once the load is done, Update resets the time
 * scale and destroys the object.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SplashManager : MonoBehaviour {
	
	public Slider loadingSlider;
	AsyncOperation loading = null;
	// Use this for initialization
	void Start () {
		DontDestroyOnLoad (this.gameObject);
		StartCoroutine("LoadNextLevel");
		AdsManager.Instance.showBanner();
	}
	
	// Update is called once per frame
	void Update () {
		if(loading!=null)
		{
			loadingSlider.value = loading.progress;
			if(loading.isDone){
				Time.timeScale=1;
			    DestroyImmediate(this.gameObject);
			}

		}
	}
	IEnumerator LoadNextLevel ()
	{
		loading = Application.LoadLevelAsync(Application.loadedLevel + 1);
		yield return new WaitForSeconds(0.01f);
		
	}
}

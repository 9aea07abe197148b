/*
 * Loads a scene in the background with activation held back, then switches to it when Jump is
 * called. DontDestroyOnLoad keeps this object alive across the switch.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

 

public class MySceneManager : MonoBehaviour
{
	AsyncOperation asyncScene;	
	
	public static MySceneManager Instance;
	
	void Awake()
	{
		Instance = this;
		
		DontDestroyOnLoad(transform);
	}
	
	public void LoadScene(string name)
	{
		// Loaded with activation held back, so the current scene stays until Jump is called.
		asyncScene = SceneManager.LoadSceneAsync(name ,LoadSceneMode.Single);
		asyncScene.allowSceneActivation = false;       
		StartCoroutine(LoadSceneAsync(name ));
	} 
	
	IEnumerator LoadSceneAsync(string name  ) { 
		yield return asyncScene; 
	} 
	
	
	public void Jump()
	{
		// Unity holds progress at 0.9 while activation is held back. A Jump before loading reaches
		// that point does nothing and must be repeated.
		if(asyncScene.progress >= 0.9f)            
		{                
			asyncScene.allowSceneActivation = true;   
			StopAllCoroutines();
		}
	}
}

/*
 * Each time this object is enabled, waits 0.34 seconds of scaled time and then loads the Game
 * scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
public class LoadingManager : MonoBehaviour {
	
	void OnEnable()
	{
		StartCoroutine (LoadScene ());
	}

	IEnumerator LoadScene()
	{   
         yield return new WaitForSeconds(0.34f);
       	SceneManager.LoadScene("Game");
	}
}

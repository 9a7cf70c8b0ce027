/*
 * Acts as a splash step: once the scene starts it waits two seconds, then loads the menu scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadSc : MonoBehaviour {

	// Use this for initialization
	IEnumerator Start () {

        yield return new WaitForSeconds(2f);

        SceneManager.LoadScene("MenuScene");
	}

	
}

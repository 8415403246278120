/*
 * Toggles its own game object's active state: hidden at Start, shown or hidden on request, or
 * hidden after a given number of frames.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameStartMenu: Singleton<GameStartMenu> {

	void Start () {

		this.gameObject.SetActive (false);
	}
	
	void Update () {
	
	}

	public void OnStartMenu ()
	{
		this.gameObject.SetActive (true);
	}

	public void OffStartMenu ()
	{
		this.gameObject.SetActive (false);
	}

	public void OffStartMenu (int num)
	{

		StartCoroutine (OffStart (num));
	}

	IEnumerator OffStart (int num)
	{
		int i = 0;

		// Each pass waits one frame, so num 3 hides after three frames, while zero or less hides
		// at once within StartCoroutine.
		while (i < num) {


			yield return null;
			i++;
		}

		OffStartMenu ();
	}
}

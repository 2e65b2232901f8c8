/*
 * Shows or hides the third and fourth child objects of a level button according to whether saved
 * data marks the level as playable and as solved. The check runs after startup and again after
 * each scene load.
 */
using UnityEngine;
using System.Collections;

public class LevelButton : MonoBehaviour {

	// Parameters
	public int levelNumber;


	// Other Parameters
	private bool updateCheckPoint = true;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (updateCheckPoint) {
			StartCoroutine(Delay());
			updateCheckPoint = false;
		}
	}

	private void OnLevelWasLoaded(int levelIndex) {
		// The next Update sees this flag and starts a fresh check.
		updateCheckPoint = true;
	}

	private IEnumerator Delay()
	{
		// Waits one frame before reading saved state.
		yield return null;
		if (PlayerPrefsManager.IsLevelPlayable(levelNumber)) {
			transform.GetChild(2).gameObject.SetActive(true);
		} else {
			transform.GetChild(2).gameObject.SetActive(false);
		}
		
		
		if (PlayerPrefsManager.IsLevelSolved (levelNumber)) {
			transform.GetChild(3).gameObject.SetActive(true);
		} else {
			transform.GetChild(3).gameObject.SetActive(false);
		}
	}
}

/*
 * Keeps one cloud object alive across scene loads and destroys any later copies, and after each
 * level load replays myCloud's position tween from (0,0,21) to (56,21,21).
 */
using UnityEngine;

public class Cloud : MonoBehaviour 
{
	public static Cloud cloud;
	public GameObject myCloud;

	void Awake ()
	{
		if(cloud == null)
		{
			DontDestroyOnLoad(gameObject);
			cloud = this;
		}
		else if(cloud != this)
		{
			Destroy(gameObject);
		}
	}
	
	void Start ()
	{
		
	}
	
	void Update ()
	{
		
	}
	public void MoveCloud()
	{
		TweenPosition  tp = myCloud.GetComponent<TweenPosition>();
		tp.to = new Vector3(56f,21f,21f);
		tp.from = new Vector3(0f,0f,21f);
		tp.ResetToBeginning();// reset to start
		tp.Play(true);
	}
	void OnLevelWasLoaded()
	{
		MoveCloud();
	}
}

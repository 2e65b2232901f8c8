using UnityEngine;

public class DiaryDontDestroyOnLoad : MonoBehaviour {
public static DiaryDontDestroyOnLoad dontDestroy;
/// <summary>
/// Keeps one diary object across scene loads; later copies destroy themselves.
/// </summary>
void Awake()
	{
		if(dontDestroy == null)
		{
			DontDestroyOnLoad(gameObject);
			dontDestroy = this;
		}
		else if(dontDestroy!=this)
		{
			Destroy(gameObject);
		}
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

/*
 * Keeps one persistent instance that stores a UTC start time in PlayerPrefs as text and derives a
 * retry time from it. The S, A and R keys print these times.
 */
using UnityEngine;

public class EnergySystem : MonoBehaviour {
public static EnergySystem energy;
System.DateTime startTime;
System.DateTime endTime;
System.DateTime time;
System.TimeSpan duration;
public int overHead;
	public System.DateTime newTime;
	public int minRetryTime;
	// Use this for initialization
	void Awake()
	{
		if(energy==null)
		{
			DontDestroyOnLoad(this.gameObject);
			energy = this;
		}
		else if(energy!=this)
		{
			Destroy(gameObject);
		}
	}
	void Start () 
	{
		// GetInt gives 0 when the key is missing, which makes AddOverheadTime's new time equal the
		// start time.
		overHead = PlayerPrefs.GetInt("Retry Overhead");
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Input.GetKeyDown(KeyCode.S))
		{
			SaveStartTime();
			print(startTime);
		}
		if(Input.GetKeyDown(KeyCode.A))
		{
			newTime = startTime.AddSeconds(100);
			print(newTime);
		}
		if(Input.GetKeyDown(KeyCode.R))
		{
			print(newTime-System.DateTime.UtcNow);
		}
	}
	public void SaveStartTime()
	{
		startTime = System.DateTime.UtcNow;
		PlayerPrefs.SetString("Start Time",System.DateTime.UtcNow.ToString());
		PlayerPrefs.Save();
		
	}
	public void AddOverheadTime()
	{

		// For example, minRetryTime 60 and overHead 3 give the start time plus 180 seconds.
		newTime = startTime.AddSeconds(minRetryTime * overHead);
		PlayerPrefs.SetString("New Time",newTime.ToString());
		PlayerPrefs.Save();

	}
	public void GetRetryTime()
	{
		// Convert.ToDateTime throws if the stored string cannot be parsed as a date.
		startTime = System.Convert.ToDateTime(PlayerPrefs.GetString("Start Time"));
		
	}
}

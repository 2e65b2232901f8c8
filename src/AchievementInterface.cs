/*
 * Keeps one persistent achievement helper that other scripts reach through the static instance, to
 * unlock achievements by id and to open the achievement view. Awake keeps the first copy alive
 * across scene loads and destroys later ones. Start subscribes six logging handlers to the static
 * GPGManager events, and OnDestroy removes them. ShowAchievement opens the view directly when
 * PlayGameServiceManager reports a login; otherwise it asks LeaderboardInterface to authenticate
 * first. Callers pass in the public id constants, while the private in-level ids can only be
 * reached through levelAchievements.
 */
using UnityEngine;

public class AchievementInterface : MonoBehaviour 
{
	#region CONSTANT_VARIABLES

	//DIARY ACHIEVEMENTS
	public const string DETECTIVE_THEORY_101 = "YOUR_ACHIEVEMENT_ID_DETECTIVE_THEORY_101";

	//IN LEVEL END ACHIEVEMENTS
	private const string DETECTIVE_IN_TRAINING = "YOUR_ACHIEVEMENT_ID_DETECTIVE_IN_TRAINING";
	private const string SCAM_BUSTER = "YOUR_ACHIEVEMENT_ID_SCAM_BUSTER";
	private const string TRUE_DISBELIEVER = "YOUR_ACHIEVEMENT_ID_TRUE_DISBELIEVER";
	private const string LOVE_DOCTOR = "YOUR_ACHIEVEMENT_ID_LOVE_DOCTOR";
	private const string BOMB_SQUAD = "YOUR_ACHIEVEMENT_ID_BOMB_SQUAD";
	private const string WITCH_HUNTER = "YOUR_ACHIEVEMENT_ID_WITCH_HUNTER";
	private const string FAMILY_SHRINK = "YOUR_ACHIEVEMENT_ID_FAMILY_SHRINK";
	private const string GHOST_POLICE = "YOUR_ACHIEVEMENT_ID_GHOST_POLICE";
	private const string HEART_CORPS = "YOUR_ACHIEVEMENT_ID_HEART_CORPS";
	private const string CALCUTTAS_HERO = "YOUR_ACHIEVEMENT_ID_CALCUTTAS_HERO";

	/// <summary>
	/// Public so other scripts can pass them to UnlockAchievement; LevelSelectManager passes
	/// IVESTIGATION_BROADCAST_NETWORK and CALLING_IN_ENFORCEMENTS from its share buttons.
	/// </summary>
	public const string BORROWING_TIME = "YOUR_ACHIEVEMENT_ID_BORROWING_TIME";
	public const string IVESTIGATION_BROADCAST_NETWORK = "YOUR_ACHIEVEMENT_ID_INVESTIGATION_BROADCAST_NETWORK";
	public const string CALLING_IN_ENFORCEMENTS = "YOUR_ACHIEVEMENT_ID_CALLING_IN_ENFORCEMENTS";
	public const string GRADUATE_DETECTIVE = "YOUR_ACHIEVEMENT_ID_GRADUATE_DETECTIVE";
	public const string GETTING_SERIOUS = "YOUR_ACHIEVEMENT_ID_GETTING_SERIOUS";
	public const string EXTRA_HELP = "YOUR_ACHIEVEMENT_ID_EXTRA_HELP";
	public const string FLYING_SOLO = "YOUR_ACHIEVEMENT_ID_FLYING_SOLO";
	public const string YOUHE_GOT_TALENT = "YOUR_ACHIEVEMENT_ID_YOUVE_GOT_TALENT";
	public const string ACE_DETECTIVE = "YOUR_ACHIEVEMENT_ID_ACE_DETECTIVE";

	#endregion

	#region VARIABLES

	/// <summary>
	/// Set by the first Awake and left pointing at that object. Callers such as LevelSelectManager
	/// dereference it without a null check, so it has to be set before they run.
	/// </summary>
	public static AchievementInterface instance = null;
	/// <summary>
	/// Gathers the ten private in-level ids in declaration order; it is the only member that
	/// exposes them outside this class.
	/// </summary>
	public string[] levelAchievements = new string[]{ DETECTIVE_IN_TRAINING, SCAM_BUSTER, TRUE_DISBELIEVER, LOVE_DOCTOR, BOMB_SQUAD, WITCH_HUNTER, FAMILY_SHRINK,
		GHOST_POLICE, HEART_CORPS, CALCUTTAS_HERO };
	#endregion

	#region VOIDS

	private void Awake ()
	{
		// A later copy destroys itself, so only the first one is kept across loads and listens.
		if (AchievementInterface.instance == null)
		{
			AchievementInterface.instance = this;
		}
		else
		{
			Destroy(gameObject);
		}

		// DontDestroyOnLoad called on a component keeps that component's whole GameObject across
		// scene loads.
		DontDestroyOnLoad(this);
	}

	void Start ()
	{
		// Subscribing here and unsubscribing in OnDestroy ties the handlers to this object's
		// lifetime, so the static events keep no delegates to a destroyed instance.
		AddEvents ();
	}

	void OnDestroy ()
	{
		RemoveEvents ();
	}

	private void AddEvents ()
	{
		// listen to all events for illustration purposes
		GPGManager.unlockAchievementFailedEvent += unlockAchievementFailedEvent;
		GPGManager.unlockAchievementSucceededEvent += unlockAchievementSucceededEvent;
		GPGManager.incrementAchievementFailedEvent += incrementAchievementFailedEvent;
		GPGManager.incrementAchievementSucceededEvent += incrementAchievementSucceededEvent;
		GPGManager.revealAchievementFailedEvent += revealAchievementFailedEvent;
		GPGManager.revealAchievementSucceededEvent += revealAchievementSucceededEvent;
	}

	private void RemoveEvents ()
	{
		// Removes the same method groups bound to this instance; removing a delegate that was
		// never added leaves the event unchanged.
		GPGManager.unlockAchievementFailedEvent -= unlockAchievementFailedEvent;
		GPGManager.unlockAchievementSucceededEvent -= unlockAchievementSucceededEvent;
		GPGManager.incrementAchievementFailedEvent -= incrementAchievementFailedEvent;
		GPGManager.incrementAchievementSucceededEvent -= incrementAchievementSucceededEvent;
		GPGManager.revealAchievementFailedEvent -= revealAchievementFailedEvent;
		GPGManager.revealAchievementSucceededEvent -= revealAchievementSucceededEvent;
	}

	public void UnlockAchievement (string achievementId)
	{
		// Forwards the id as given; success or failure comes back later through the unlock events
		// handled below, which only log it.
		PlayGameServiceManager.UnlockAcievement (achievementId);
	}

	public void ShowAchievement ()
	{
		if(PlayGameServiceManager.IsLoggedIn())
		{
			PlayGameServiceManager.ShowAchievement();
		}
		else
		{
			// Not logged in: authenticate first and open the view only if the callback reports
			// success; on failure nothing is shown.
			LeaderboardInterface.instance.Authenticate((bool res) =>
			{
				if(res)
					PlayGameServiceManager.ShowAchievement();
			});
		}
		// Logged on every call, whether or not the view ends up shown.
		FlurryManager.LogEvent("Achievement");
	}

	#region EventListener
	/// <summary>
	/// Each handler below only writes to the Unity log; none retries or changes any state.
	/// </summary>
	private void unlockAchievementFailedEvent (string achievementId, string error)
	{
		Debug.Log ("unlockAchievementFailedEvent. achievementId: " + achievementId + ", error: " + error);
	}

	private void unlockAchievementSucceededEvent (string achievementId, bool newlyUnlocked)
	{
		Debug.Log ("unlockAchievementSucceededEvent. achievementId: " + achievementId + ", newlyUnlocked: " + newlyUnlocked);
	}

	private void incrementAchievementFailedEvent (string achievementId, string error)
	{
		Debug.Log ("incrementAchievementFailedEvent. achievementId: " + achievementId + ", error: " + error);
	}

	private void incrementAchievementSucceededEvent (string achievementId, bool newlyUnlocked)
	{
		Debug.Log ("incrementAchievementSucceededEvent. achievementId: " + achievementId + ", newlyUnlocked: " + newlyUnlocked);
	}

	private void revealAchievementFailedEvent (string achievementId, string error)
	{
		Debug.Log ("revealAchievementFailedEvent. achievementId: " + achievementId + ", error: " + error);
	}

	private void revealAchievementSucceededEvent (string achievementId)
	{
		Debug.Log ("revealAchievementSucceededEvent: " + achievementId);
	}
	#endregion
	#endregion
}

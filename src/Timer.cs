using UnityEngine;

/// <summary>
/// Counts the level's time while the game is in play. Wrong taps add to overHeadForWrongClick and a
/// time extension takes half the maximum off it; at zero the level is lost.
/// </summary>
public class Timer : MonoBehaviour
{
	public static Timer timer;

	public int maximumTimeAllowedForLevelInSeconds = 120;
	public int overHeadForWrongClick;
	public bool stopTimer;

	private float elapsedTime;

	void Awake()
	{
		timer = this;
	}

	void Update()
	{
		if (stopTimer || GameManager.gameManager.currentGameState != GameManager.AllGameStates.INGAME)
		{
			return;
		}
		elapsedTime += Time.deltaTime;
		if (GetRemainingTime() == 0)
		{
			GameManager.gameManager.currentGameState = GameManager.AllGameStates.GAME_LOSE;
			UIManager.UI.ShowGameLoseScreen();
		}
	}

	public int GetRemainingTime()
	{
		int remaining = maximumTimeAllowedForLevelInSeconds - (int)elapsedTime - overHeadForWrongClick;
		return remaining > 0 ? remaining : 0;
	}

	public void ResetTimer()
	{
		elapsedTime = 0;
		overHeadForWrongClick = 0;
	}
}

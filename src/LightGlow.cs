/*
 * Makes a sprite's grey level rise and fall in a repeating cycle shaped by an animation curve. The
 * cycle starts initialDelay seconds into INGAME time, and the timer stops in any other state.
 */
using UnityEngine;

public class LightGlow : MonoBehaviour 
{
	#region VARIABLES
	public float initialDelay = 5;
	public float tweenTime = 10; 
	public AnimationCurve animCurve;

	private float timer;
	private SpriteRenderer sprite;
	private float minC;
	private float diff;
	#endregion

	#region VOIDS

	private void Start()
	{
		sprite = GetComponent<SpriteRenderer>();
		minC = sprite.color[0];
		diff = 1 - minC;
	}

	private void Update()
	{
		if (GameManager.gameManager.currentGameState == GameManager.AllGameStates.INGAME) 
		{
			timer += Time.deltaTime;
			if (timer - initialDelay > 0) 
			{
				float newC = CalculateColor ();
				sprite.color = new Color (newC, newC, newC);	
			}

		}
	}

	private float CalculateColor()
	{
		float newC = minC;
		// Phase is the fractional part of the cycle count. With delay 5, tween 10 and timer 27 the
		// count is 2.2, so the curve is read at 0.2; with minC 0.4 and a curve value of 0.5, the
		// result is 0.7.
		float elapsedTime = (timer - initialDelay) / tweenTime;	
		elapsedTime = elapsedTime - Mathf.Floor(elapsedTime);
		newC = minC + animCurve.Evaluate (elapsedTime) * diff;
		return newC;
	}
	#endregion
}

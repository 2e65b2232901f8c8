/*
 * Pulses the attached TweenScale between 1.7x and 2x scale once no left mouse press has happened
 * for more than animationInterval seconds, and disables it otherwise.
 */
using UnityEngine;

public class HighlightHintsButton : MonoBehaviour {

	private bool hasTouchScreen;
	public int animationInterval = 5;
	private  float counter;
	private TweenScale myTween;


	// Use this for initialization
	void Start () {
		myTween = GetComponent<TweenScale> ();
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown (0)) {
			// Each press restarts the idle timer. Before any press, the timer counts from zero
			// game time.
			counter = Time.time;
		}

		if (myTween != null) {
			if(Time.time - counter > animationInterval) {
				myTween.to = new Vector3(2f, 2f, 2f);
				myTween.from = new Vector3(1.7f, 1.7f, 1.7f);
				myTween.style = UITweener.Style.PingPong;
				myTween.duration = 1f;
				myTween.enabled = true;
			}else {
				myTween.enabled = false;
			}

		}
	}
}

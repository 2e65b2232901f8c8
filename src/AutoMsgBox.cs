/*
 * Shows a popup message and closes it on its own after a delay. Each Show overload opens the
 * PopUp, resets the timer and stores or clears the callback. While the box is open, Update
 * advances the timer, then closes the popup and runs the callback once.
 */
using System;
using System.Collections;
using Random = UnityEngine.Random;
using UnityEngine;

public class AutoMsgBox : MonoBehaviour {

    public PopUp popUp;
    public UILabel messageLabel;
    public float waitTime=1.2f;
    Action callback;

    bool msgBoxOpen;
	// Use this for initialization
	void Start () {
	}
    float timer;
	// Update is called once per frame
	void Update () {
	    if(msgBoxOpen){
            // The timer grows by a fixed 0.02 per frame rather than by elapsed time, so it still
            // advances while Time.timeScale is 0; with waitTime 1.2 it closes after about 61
            // frames.
            timer+=0.02f;
            if(timer>waitTime){
                // Callback runs after Close starts; Show calls without one clear it.
                popUp.Close();

                if(callback!=null)
                    callback();

                // Clearing the flag stops further ticks, so the callback fires once per Show.
                msgBoxOpen=false;
            }
        }	
	
    }

    public void Show(string text){
        messageLabel.text = text;
        popUp.Open();

        msgBoxOpen=true;
        callback=null;
        timer=0;
    }

    public void Show(){
       
        popUp.Open();

        msgBoxOpen=true;
        callback=null;
        timer=0;
    }

    public void Show(string text, Action cb){
        messageLabel.text = text;
        popUp.Open();

        msgBoxOpen=true;
        callback=cb;
        timer=0;
    }

     public void Show(Action cb){
        popUp.Open();

        msgBoxOpen=true;
        callback=cb;
        timer=0;
     }

     /// <summary>
     /// Waits 1.5 seconds of scaled time, then runs the callback before Close, the reverse of the
     /// order in Update.
     /// </summary>
     IEnumerator AutoClose(){
         yield return new WaitForSeconds(1.5f);
         if(callback!=null)
            callback();
         popUp.Close();
     }


}

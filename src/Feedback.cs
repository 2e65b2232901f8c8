/*
 * Drives a feedback popup. Open logs an event and shows the popup. Btn_Ok submits the email and
 * text only when both are filled, then confirms, closes and restores the placeholder labels.
 * Btn_Cancel unregisters its back-button action, logs and closes.
 */
using UnityEngine;

public class Feedback : MonoBehaviour {

    public UIInput emailInput;
    public UIInput feedbackInput;

    public UILabel emailLabel;
    public UILabel feedbackLabel;

    public PopUp popUp;

    public void Open(){
        FlurryManager.LogEvent("Open Feedback");

        popUp.Open();
    }

    public void Btn_Ok(){
       // If either field is null or empty, nothing happens and the popup stays open.
       if(!string.IsNullOrEmpty(emailInput.value) && !string.IsNullOrEmpty(feedbackInput.value)){
            URLManager.SendFeedback(emailInput.value, feedbackInput.value, this);
            FlurryManager.LogEvent("Feedback - Submit");

            LevelSelectManager.level.ShowPopUpPanel("Feedback Submitted Successfully.");
            popUp.Close();  
            
            ResetLabel();
        }
    }

    public void Btn_Cancel(){
        BackButtonManager.RemoveAction(Btn_Cancel);
        FlurryManager.LogEvent("Feedback - Later");
        ResetLabel();
        popUp.Close();  
    }


    public void ResetLabel(){
        emailLabel.text="Enter your E-Mail";
        feedbackLabel.text="Please give us feedback to make our game better.";
    }
}

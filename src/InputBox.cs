/*
 * Popup that asks for a text value and sends it to target as an OnTextChange message, using Guest
 * for empty input, then closes through Btn_Cancel.
 */
using System;
using Random = UnityEngine.Random;
using UnityEngine;

public class InputBox : MonoBehaviour {

    public GameObject target;
    public UIInput inputText;
    public PopUp popUp;

    public void Open(){
        Debug.Log("Box Open");
        popUp.Open();
    
    }

    public void Btn_Ok(){
        // With no target set, Ok does nothing and the box stays open.
        if(target!=null){
            inputText.value= string.IsNullOrEmpty(inputText.value) ? "Guest": inputText.value;

            target.SendMessage("OnTextChange",inputText.value);


            Btn_Cancel();
        }
    }

    public void Btn_Cancel(){
         BackButtonManager.RemoveAction(Btn_Cancel);
         popUp.Close();
    }
}

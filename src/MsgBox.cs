/*
 * Confirmation popup. Show stores one callback, replacing any earlier one, and Ok or Cancel passes
 * true or false to it before closing.
 */
using System;
using UnityEngine;

public class MsgBox : MonoBehaviour {

    public PopUp popUp;
    public UILabel messageLabel;
    Action<bool> _callback;

    public void Show(string text,Action<bool> callback=null){
        messageLabel.text=text;
        _callback = callback;
        popUp.Open();
    }

    public void Btn_Ok(){

        if(_callback!=null)
            _callback(true);
        
        popUp.Close();
    }

    public void Btn_Cancel(){
        if(_callback!=null)
            _callback(false);

        popUp.Close();
    }


}

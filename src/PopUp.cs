/*
 * Scales its object up on Open and down on Close by adding a new TweenScale for each call and
 * destroying one when a tween finishes.
 */
using UnityEngine;


public class PopUp : MonoBehaviour {

    public AnimationCurve openAnimCurve;
    public float anim_time_open=0.4f;
    public float anim_time_close=0.4f;

    public void Open(){
        TweenScale ts = gameObject.AddComponent<TweenScale>();
        ts.from= new Vector3(0,0,0);
        ts.to= new Vector3(1,1,1);
        ts.AddOnFinished(OnTweenComplete);
        // Only the opening tween gets openAnimCurve; Close keeps the tween's default curve.
        ts.animationCurve=openAnimCurve;
        ts.duration=anim_time_open;
        ts.PlayForward();
    }

    public void Close()
    {
        TweenScale ts = gameObject.AddComponent<TweenScale>();
        ts.from= new Vector3(1,1,1);
        ts.to= new Vector3(0,0,0);
        ts.AddOnFinished(OnTweenComplete);
        ts.duration=anim_time_close;
        ts.PlayForward();
    }

     void OnTweenComplete(){
    
         // Removing the finished tween keeps repeated opens and closes from piling up TweenScale
         // components on the object.
         Destroy(gameObject.GetComponent<TweenScale>());
    }
}

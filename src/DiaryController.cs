/*
 * Turns diary pages by mouse drag. A press sets the angle to 90 and records its x. A page's click
 * handler then puts the drag's end half a screen away. While the button is held, the mouse x is
 * mapped to a 0 to 180 degree turn of the page at index counter. On release the page tweens to 0
 * or 180, and counter, kept within 0 and 1, follows it.
 */
using UnityEngine;

public class DiaryController : MonoBehaviour {
   
   

    Vector2 startPos;
    Vector2 endPos;
    /// <summary>
    /// Indexed by counter, so it needs at least two entries.
    /// </summary>
    public TweenRotation[] flipPageTween; 
   
    bool isLeftClicked;

    float pageAngle;
    bool isRightClicked;
    float dragLimit;
    int counter;
    bool isPageRight;
    bool isPageLeft;
   
    public Transform turningPage;
    public TweenRotation flipPageTween2;
    public UISprite turningPageSprite;

    public UISprite[] pages;
    public UISprite[] subPages;
	void Start () 
    {
	}	
	void Update () 
    {
        // eulerAngles.y reads between 0 and 360, so 90 splits the turn into its two halves.
        if (subPages[0].transform.eulerAngles.y < 90)
        {
            subPages[0].spriteName = "Bright";
        }
        else
        {
            subPages[0].spriteName = "Dark";
        }

        if (subPages[1].transform.eulerAngles.y < 90)
        {
            subPages[1].spriteName = "Glow";
        }
        else
        {
            subPages[1].spriteName = "Smooth";
        }
        
        if (Input.GetMouseButtonDown(0))
        {

            startPos   = Input.mousePosition;
            pageAngle = 90;
        }

        if (Input.GetMouseButton(0))
        {
            if (isLeftClicked == true)
            {
                if (counter > 0)
                {
                    // With a 1000-pixel screen, dragging 250 pixels right gives 180 × 250 / 500 =
                    // 90; the full 500 pixels gives 0.
                    pageAngle = (180.0f) * ((endPos.x - Input.mousePosition.x) / (endPos.x - startPos.x));
                    flipPageTween[counter].value = Quaternion.Euler(0, pageAngle, 0);
                }
            }

            if (isRightClicked == true)
            {
                if (counter < 1)
                {
                    // The divisor is −500 on that screen, so dragging 250 pixels left gives −90 +
                    // 180 = 90, and the press point itself gives 0.
                    pageAngle = ((180.0f) * ((-endPos.x + Input.mousePosition.x) / (endPos.x - startPos.x))) + 180;
                    flipPageTween[counter].value = Quaternion.Euler(0, pageAngle, 0);
                }
            }

            // The tween already got the unclamped angle; the clamp bounds only the value that the
            // release test reads.
            if (pageAngle < 0)
            {
                pageAngle = 0;
            }
            if (pageAngle > 180)
            {
                pageAngle = 180;
            }
        }

        if (Input.GetMouseButtonUp(0))
        {

            isLeftClicked = false;
            isRightClicked = false;
            // Below 90 the page falls back to 0, above 90 it completes to 180; exactly 90, where
            // each press starts, moves neither way.
            if (pageAngle < 90)
            {
                flipPageTween[counter].to = new Vector3(0, 0, 0);
                flipPageTween[counter].from = flipPageTween[counter].transform.eulerAngles;
                flipPageTween[counter].ResetToBeginning();
                flipPageTween[counter].Play(true);
                // counter only steps back if the last completed turn went forward.
                if (isPageRight)
                {
                    counter -= 1;
                    isPageRight = false;
                }
                if (counter < 0)
                {
                    counter = 0;
                }
                
                
            }

            if (pageAngle > 90)
            {

                flipPageTween[counter].to = new Vector3(0, 180, 0);
                flipPageTween[counter].from = flipPageTween[counter].transform.eulerAngles;
                flipPageTween[counter].ResetToBeginning();
                flipPageTween[counter].Play(true);
                if (!isPageRight)
                {
                    counter += 1;
                    isPageRight = true;
                }
                if (counter > 1)
                {
                    counter = 1;
                }

            }
            print(counter);
        }
	
	}


    public void OnLeftPageClick()
    {
        isLeftClicked = true;
        // Reads startPos, so the press of this drag must already be recorded in Update.
        endPos = new Vector2(startPos.x + Screen.width / 2, 0);
      
    }
    public void OnRightPageClick()
    {
        isRightClicked = true;
        endPos = new Vector2(startPos.x - Screen.width / 2, 0);
       
    }








}

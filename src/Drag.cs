/*
 * Pans this object by mouse drag and eases it toward a target. LeftMouseDrag sets the target,
 * camPos, from the pointer's world-space movement. Update then clamps camPos against the last
 * position at which neither edge of an axis was visible, using the four edge renderers, and lerps
 * toward it.
 */
using UnityEngine;

public class Drag : MonoBehaviour 
{

	public bool stopDrag;
	public float dragSpeed = 10000;
	Vector3 leftNotVisible = Vector3.zero;
	Vector3 topNotVisible = Vector3.zero;
	Vector3 dragOrigin;
	
	// use for calculation
	Vector3 hit_position = Vector3.zero;
	Vector3 current_position = Vector3.zero;
	Vector3 camera_position= Vector3.zero; 
	public float  z = -50f;
	Vector3 leftExtremePos = Vector3.zero;
	public Renderer left ;
	public Renderer right;
	public Renderer bottom;
	public Renderer top;
	Vector3 camPos;
	bool isClicked = true;
	bool isRightClicked = true;
	bool isTopClicked = true;
	bool isBottomClicked = true;
	Vector3 startpos;
	float leftLimit;
	void Update()

	{
		// With both opposite edges in view, the frame ends before any input or easing.
		if(left.isVisible && right.isVisible)
			return;

		if(top.isVisible && bottom.isVisible)
			return;

		if(!left.isVisible && !right.isVisible)
		{
			// Saved as the bound that the clamps below use once an edge comes into view.
			leftNotVisible = this.transform.position;
		}
		
		if(!top.isVisible && !bottom.isVisible)
		{
			topNotVisible = this.transform.position;
		}
		
		if (Input.touchCount < 2)
		{
			if(Input.GetMouseButtonDown(0))
			{
				hit_position = Input.mousePosition;
				camera_position = transform.position;
				isClicked = false;

			}
			if(Input.GetMouseButton(0))

			{
				current_position = Input.mousePosition;
				LeftMouseDrag();
			}	
		}

		{
		 if(left.isVisible)
		 {
				isClicked = true;
				isRightClicked = false;

			}
			
		 if(right.isVisible)
		 {
				isRightClicked = true;
				isClicked = false;
		
			}
		 if(bottom.isVisible)
		 {
				isBottomClicked = true;
				isTopClicked = false;

			}
		 if(top.isVisible)
		 {
				isTopClicked = true;
				isBottomClicked = false;
		
			}
			
			if(isClicked)
			{

				// Left edge in view: the target's x may not drop below the saved x.
				camPos.x = Mathf.Clamp(camPos.x,leftNotVisible.x,100000);
		
			}
			
			if(isRightClicked)
			{
				camPos.x = Mathf.Clamp(camPos.x,-10000,leftNotVisible.x);

			}

			if(isBottomClicked)
			{

				camPos.y = Mathf.Clamp(camPos.y,topNotVisible.y,100000);
				
			}
			
			if(isTopClicked)
			{
				camPos.y = Mathf.Clamp(camPos.y,-10000,topNotVisible.y);

			}
			camPos.z = transform.position.z;

		}
		if(Input.GetMouseButtonUp(0))
		{
			isClicked = false;
			isRightClicked = false;
			isTopClicked = false;
			isBottomClicked = false;
		}
		// Covers 10 × deltaTime of the remaining gap each frame, which is 0.16 of it at a
		// deltaTime of 0.016.
		if(!stopDrag)
		this.transform.position = Vector3.Lerp(transform.position,camPos,10*Time.deltaTime);
	}
	
	void LeftMouseDrag()
	{
		Vector3 origin = Camera.main.ScreenToWorldPoint( hit_position );
		Vector3 destination = Camera.main.ScreenToWorldPoint( current_position );
		Vector3 diff = destination - origin;
		// Negated so the scene follows the pointer: a pointer move from world x 2 to 5 sets the
		// target 3 below the press-time x.
		diff *=-1;
		camPos = camera_position + diff;
		camPos.z = z;
		
	}
}

/*
 * Adjusts the attached camera once on Awake to the screen's width-to-height ratio, setting field
 * of view for a perspective camera or orthographic size otherwise.
 */
using UnityEngine;

public class CameraFOVManager : MonoBehaviour
{
	
	Camera camera;

	public float aspect;

	void Awake()
	{
		camera = gameObject.GetComponent<Camera>();

		// For example 960 by 640 gives 1.5 and 1024 by 768 gives 1.3333334; any other ratio leaves
		// the camera settings unchanged.
		aspect = (float)Screen.width / (float)Screen.height;

		if (camera.isOrthoGraphic)
		{
			FixOrthoSize();
		}
		else
		{
			FixFoV();
		}
	}

	void FixFoV()
	{
		//	Device WVGA
		if (Approx(aspect, 1.5f, 0.0001f))
		{
			camera.fieldOfView = 65f;
		}
		else if (Approx(aspect, 1.3333334f, 0.0001f))
		{
			camera.fieldOfView = 64f;
		}
	}


	void FixOrthoSize()
	{
		//	Device WVGA
		if (Approx(aspect, 1.5f, 0.0001f))
		{
			camera.orthographicSize = 1.05f;
		}
		else if (Approx(aspect, 1.3333334f, 0.0001f))
		{
			camera.orthographicSize = 1.08f;
		}
	}
	
	bool Approx(float a, float b, float epsilon = 0.0001f)
	{
		return Mathf.Abs(a - b) < epsilon;
	}


}

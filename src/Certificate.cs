/*
 * Shows the certificate popup labelled with the stored nickname, and on save captures the screen
 * area under the certificate sprite as a PNG, saves it to the gallery, then either shares it
 * natively or reports that there is no connection. Open and Close keep the back-button stack and
 * certificateShown in step, and renaming reopens the certificate if it is hidden.
 */
using UnityEngine;
using System.Collections;
using System;

public class Certificate : MonoBehaviour 
{
	public UISprite certificateSprite;
	public Camera camera;
	public UILabel nameLabel;
	public PopUp popUp;
	public bool certificateShown;
	public InputBox inputBox,nameField;
	
	void Start ()
	{
		nameLabel.text = PlayerPrefsManager.GetNickName();
	}
	
	public void Open ()
	{
		// Close is pushed so the back key closes the popup; Close removes it again.
		BackButtonManager.Push(Close);
		certificateShown = true;
		popUp.Open();
	}
	public void Close ()
	{
		BackButtonManager.RemoveAction(Close);
		certificateShown = false;
		UIManager.UI.OpenWinScreenFromCertificate();
		popUp.Close();
	}
	public void SaveCertificate ()
	{
		StartCoroutine(CaptureScreen());
	}
	public void OpenChangeNamePanel ()
	{
		inputBox.Open();
		inputBox.inputText.value = PlayerPrefsManager.GetNickName();
		BackButtonManager.Push(inputBox.Btn_Cancel);
	}
	IEnumerator CaptureScreen()
	{
		EtceteraInterface.instance.DisplayProgressDialog(string.Empty,string.Empty);
		Bounds b = NGUIMath.CalculateAbsoluteWidgetBounds(certificateSprite.transform);
		// Both corners of the bounds are projected to screen space, and their difference gives the
		// capture width and height in pixels.
		Vector3 topLeft = camera.WorldToScreenPoint(b.min);
		Vector3 bottomRight = camera.WorldToScreenPoint(b.max);		
		
		// ReadPixels copies from the current render target, so the capture waits until the frame
		// is fully drawn.
		yield return new WaitForEndOfFrame();
		Texture2D tex = new Texture2D((int)(bottomRight.x - topLeft.x),(int)( bottomRight.y - topLeft.y));
		tex.ReadPixels(new Rect(topLeft.x, topLeft.y, bottomRight.x - topLeft.x, bottomRight.y - topLeft.y), 0, 0);
		tex.Apply();
		
		byte[] bytes = tex.EncodeToPNG();
		Destroy(tex);
		// The tick count keeps each saved file name distinct.
		string imageName = PlayerPrefsManager.GetNickName()+"_"+DateTime.Now.Ticks+".png";
		EtceteraInterface.instance.SaveImageToGallary(bytes,imageName);
		if(Application.internetReachability == NetworkReachability.NotReachable)
		{
			EtceteraInterface.instance.HideProgressDialog();
			LevelSelectManager.level.ShowPopUpPanel("Please check your internet connection.");
		}
		else
		{
			EtceteraInterface.instance.ShareImageWithNativeShareIntent(imageName);
		}
	}
	/// <summary>
	/// The progress dialog shown at capture start is hidden when the app loses focus, such as when
	/// the share sheet opens, or at once when there is no connection to share over.
	/// </summary>
	void OnApplicationFocus(bool focusStatus)
	{
		if(!focusStatus)
		{
			EtceteraInterface.instance.HideProgressDialog();
		}
	}
	void OnTextChange(string name)
	{
		// Editing a name reopens a hidden certificate before the new name is stored and shown.
		if(!certificateShown)
		{
			Open();
		}
		PlayerPrefsManager.SetNickName(name);
		nameLabel.text = PlayerPrefsManager.GetNickName();
	}
	public void OpenNameField ()
	{
		nameField.Open();
		BackButtonManager.Push(CloseNameField);
	}
	public void CloseNameField()
	{
		nameField.Btn_Cancel();
		if(!certificateShown)
		{
			Open();
		}
	}
}

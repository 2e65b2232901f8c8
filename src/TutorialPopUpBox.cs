using UnityEngine;

/// <summary>
/// The tutorial's message box. It tells its tutorial object when it opens (PopUpOpen) and when the
/// player closes it with OK (PopUpClose).
/// </summary>
public class TutorialPopUpBox : MonoBehaviour
{
	public UILabel messageLabel;
	public Transform pointer;
	public PopUp popUp;
	public GameObject tutorial;

	public void SetPosistion(Vector3 position)
	{
		transform.localPosition = position;
	}

	/// <summary>
	/// A direction of 1 points the box's arrow one way and -1 turns it round.
	/// </summary>
	public void Show(string text, int direction)
	{
		gameObject.SetActive(true);
		messageLabel.text = text;
		pointer.localRotation = Quaternion.Euler(0, direction < 0 ? 180 : 0, 0);
		popUp.Open();
		tutorial.SendMessage("PopUpOpen");
	}

	public void Close()
	{
		popUp.Close();
	}

	public void Btn_Ok()
	{
		Close();
		tutorial.SendMessage("PopUpClose");
	}
}

using UnityEngine;

/// <summary>
/// One entry of the tray: the name of allObjectsToFind[myNumber], crossed out once it is found.
/// </summary>
public class ObjectsNameButtons : MonoBehaviour
{
	public UILabel myLabel;
	public UISprite myCrossMark;
	public GameObject myHintMark;
	public int myNumber;

	void Start()
	{
		ClearHighlight();
	}

	void Update()
	{
		myLabel.text = GameManager.gameManager.allObjectsToFind[myNumber].name;
		if (GameManager.gameManager.ObjectsFound[myNumber] != null)
		{
			myCrossMark.spriteName = "object_name_cross";
		}
	}

	public void Highlight()
	{
		myHintMark.SetActive(true);
	}

	public void ClearHighlight()
	{
		myHintMark.SetActive(false);
	}
}

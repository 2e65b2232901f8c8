using UnityEngine;

/// <summary>
/// The promo button of the side panel, shown only once URLManager has fetched its image.
/// </summary>
public class YoYoManager : MonoBehaviour
{
	public static YoYoManager instance;
	public UITexture yoyoButton;

	void Awake()
	{
		instance = this;
	}

	public void ActivateYoYo()
	{
		yoyoButton.gameObject.SetActive(URLManager.yoyoImage != null);
		yoyoButton.mainTexture = URLManager.yoyoImage;
	}
}

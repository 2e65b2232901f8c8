using UnityEngine;

/// <summary>
/// Highlights one name of the tray during the tutorial, in the normal or the red sprite.
/// </summary>
public class TutorialObjectNameLabel : MonoBehaviour
{
	public GameObject highLightingSprite;
	public GameObject redHighLightingSprite;

	void Start()
	{
		HideAllSpriteEffect();
	}

	public void ShowHighLightingSprite()
	{
		highLightingSprite.SetActive(true);
	}

	public void ShowRedHighLightingSprite()
	{
		redHighLightingSprite.SetActive(true);
	}

	public void HideAllSpriteEffect()
	{
		highLightingSprite.SetActive(false);
		redHighLightingSprite.SetActive(false);
	}
}

/*
 * Runs the store panel. ShowStorePanel and HideStorePanel replay the panel's TweenScale between
 * zero and full size. The show registers the hide with BackButtonManager so a back press closes
 * the panel, and the hide removes that entry. SelectCoins and SelectHints keep exactly one tab
 * active. Each buy method asks the IAP interface for a product and hands it an action that adds
 * coins through PlayerPrefsManager.
 */
using UnityEngine;

/// <summary>
/// The store on the persistent case select root: a coins tab selling the three packs through billing,
/// and a hints tab. The first instance survives scene loads.
/// </summary>
public class StoreManager : MonoBehaviour
{
	public static StoreManager store;
	public UIPanel storePanel;
	public GameObject coinsTab;
	public GameObject hintsTab;
	public IAPInterface iapInterface;

	void Awake()
	{
		// Only the first instance becomes store; later ones leave it unchanged.
		if (store == null)
		{
			store = this;
		}
	}

	public void ShowStorePanel()
	{
		TweenScale objectTween = storePanel.GetComponent<TweenScale>();
		objectTween.to = Vector3.one;
		objectTween.from = Vector3.zero;
		// Resetting first makes every open start from zero, even part-way through a close.
		objectTween.ResetToBeginning();
		objectTween.Play(true);
		BackButtonManager.Push(HideStorePanel);
	}

	public void HideStorePanel()
	{
		TweenScale objectTween = storePanel.GetComponent<TweenScale>();
		objectTween.to = Vector3.zero;
		objectTween.from = Vector3.one;
		objectTween.ResetToBeginning();
		objectTween.Play(true);
		BackButtonManager.RemoveAction(HideStorePanel);
	}

	public void SelectCoins()
	{
		coinsTab.SetActive(true);
		hintsTab.SetActive(false);
	}

	public void SelectHints()
	{
		coinsTab.SetActive(false);
		hintsTab.SetActive(true);
	}

	public void Buy5000Coins()
	{
		iapInterface.PurchaseProduct(Constants.IAP_PRODUCT_ID_5000, () => PlayerPrefsManager.UpdateCoins(5000));
	}

	public void Buy7000Coins()
	{
		iapInterface.PurchaseProduct(Constants.IAP_PRODUCT_ID_7000, () => PlayerPrefsManager.UpdateCoins(7000));
	}

	public void Buy11000Coins()
	{
		iapInterface.PurchaseProduct(Constants.IAP_PRODUCT_ID_15000, () => PlayerPrefsManager.UpdateCoins(11000));
	}
}

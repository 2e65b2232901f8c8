using UnityEngine;

public class UpdateCoin : MonoBehaviour {

    UILabel uiLabel;
	// Use this for initialization
	void Start () {
        // Relies on the second child holding the coin label.
        uiLabel = transform.GetChild(1).GetComponent<UILabel>();
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Refreshed each physics step so any change in the saved coins appears without events.
    /// </summary>
    void FixedUpdate(){
        uiLabel.text = PlayerPrefsManager.GetCoins()+"";
    }
}

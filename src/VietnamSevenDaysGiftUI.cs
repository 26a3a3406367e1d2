/*
 * Exposes three public sprite fields; Start and Update are empty, so it adds no behaviour.
 */
using UnityEngine;

public class VietnamSevenDaysGiftUI : MonoBehaviour {
    public UISprite number;
    public UISprite dali;
    public UISprite di;

	void Start () {
        
	}
	
	void Update () {
	
	}
}

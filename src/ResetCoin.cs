using UnityEngine;
using System;

/// <summary>
/// Armed by the NFC coin bonus; a double tap on this object then refills the coin stock to 5.
/// </summary>
public class ResetCoin : MonoBehaviour {

	private bool resetCoinFlg = false;

	void OnEnable(){
		EasyTouch.On_DoubleTap += On_DoubleTap;
	}

	void OnDisable(){
		UnsubscribeEvent();
	}
	
	void OnDestroy(){
		UnsubscribeEvent();
	}
	
	void UnsubscribeEvent(){
		EasyTouch.On_DoubleTap -= On_DoubleTap;
	}
	
	private void On_DoubleTap( Gesture gesture){
		if( gesture.pickObject == gameObject && resetCoinFlg){
			// GameManager shows the refilled coins at its next check.
			PlayerPrefs.SetInt("CoinStock", 5);
			PlayerPrefs.SetString("TimeTick",DateTime.Now.Ticks.ToString());
			PlayerPrefs.Save();
			resetCoinFlg = false;
		}
	}

	public void setResetCoin(){
		resetCoinFlg = true;
	}
}

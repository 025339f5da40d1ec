/*
 * Tapping this object moves it over 2 seconds between a fixed point and defaultPos; tutorialFlg
 * records which of the two was last requested.
 */
using UnityEngine;

public class GameTutorial : MonoBehaviour {

	public Vector3 defaultPos;
	private bool tutorialFlg = false;

	void OnEnable(){
		EasyTouch.On_SimpleTap += On_SimpleTap;
	}
	
	void OnDisable(){
		UnsubscribeEvent();
	}
	
	void OnDestroy(){
		UnsubscribeEvent();
	}
	
	void UnsubscribeEvent(){
		EasyTouch.On_SimpleTap -= On_SimpleTap;
	}
	
	private void On_SimpleTap( Gesture gesture){
		if( gesture.pickObject == gameObject){
			if(!tutorialFlg){
				// InsertCoin moves coinTutorial to this same point when the stock is empty.
				iTween.MoveTo(gameObject ,new Vector3(0f, 0.1821643f, -11.0057f), 2.0f);
				tutorialFlg = true;
			}else{
				iTween.MoveTo(gameObject ,defaultPos, 2.0f);
				tutorialFlg = false;
			}
		}//if
	}
}

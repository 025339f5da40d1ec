/*
 * Tapping this object inserts a coin: the first visible coin follows its iTween path, and on
 * arrival moveComplete hides it, plays a sound, moves BallStopper and lowers the saved stock by
 * one. insertCoinFlg blocks further inserts until BallOver clears it.
 */
using UnityEngine;

public class InsertCoin : MonoBehaviour {

	public GameObject[] coins;
	public string[] movePathNames;
	public bool insertCoinFlg = false;
	public GameObject coinTutorial;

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
			int coinStock = PlayerPrefs.GetInt("CoinStock");
			// An empty stock slides coinTutorial into view at the point GameTutorial uses.
			if(coinStock == 0){
				iTween.MoveTo(coinTutorial ,new Vector3(0f, 0.1821643f, -11.0057f), 2.0f);
			}

			if(insertCoinFlg){
				return;
			}

			for(int i=0 ; i< coins.Length ; i++){
				if(coins[i].GetComponent<Renderer>().enabled){

					// movePathNames[i] names coin i's path, so it needs as many entries as coins;
					// onCompleteTarget makes iTween call moveComplete here, with i, instead of on
					// the coin.
					iTween.MoveTo(coins[i], iTween.Hash("path",iTweenPath.GetPath(movePathNames[i]), "time", 2.0f, "easetype", iTween.EaseType.easeOutSine, "oncomplete", "moveComplete", "oncompleteparams", i, "onCompleteTarget", gameObject));
					iTween.RotateTo(coins[i], iTween.Hash("y",90,"time", 2.0f));
					insertCoinFlg = true;
					break;
				}
			}//for
		}//if
	}

	private void moveComplete(int num){
		GetComponent<AudioSource>().Play();
		coins[num].GetComponent<Renderer>().enabled = false;
		iTween.MoveTo(GameObject.Find("BallStopper"), iTween.Hash("z", 0.0f, "time", 1.8f, "islocal", true));

		int coinCount = PlayerPrefs.GetInt("CoinStock",0);
		coinCount -= 1;
		PlayerPrefs.SetInt("CoinStock",coinCount);
		PlayerPrefs.Save();
	}
}

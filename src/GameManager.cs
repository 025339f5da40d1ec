/*
 * Keeps a saved coin stock that refills by one coin per 10 real minutes, up to 5, and shows it as
 * coin objects. Start seeds PlayerPrefs on first launch, then runs coinAdd; Update repeats coinAdd
 * about every 30 seconds and quits on the Android back key. startNFC picks one of three random
 * effects through ResetCoin, the ball colour, WindMillRotate and BarRotate.
 */
using UnityEngine;
using System;

public class GameManager : MonoBehaviour {

	public GameObject[] coins;
	public Transform[] defaultPos;
	public GameObject[] NFCEventsEffect;

	private int newGame;
	private int coinStock;
	private long timeTick;
	private float coinRotateTime;
	private bool coinResetFlg;
	private float coinAddTime;

	// Use this for initialization
	void Start () {
		// GetInt returns the default 0 when NewGame was never saved, which marks a first launch.
		newGame = PlayerPrefs.GetInt("NewGame",0);

		if(newGame == 0){
			setNewGameSaveData();
			coinAdd();
		}else{
			coinAdd();
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (Application.platform == RuntimePlatform.Android && Input.GetKey(KeyCode.Escape)) {
			Application.Quit ();
			return;
		}

		coinRotate();

		if(coinAddTime > 30){
			coinAdd();
			coinAddTime = 0;
		}
		coinAddTime += Time.deltaTime;
	}

	private void setNewGameSaveData(){
		PlayerPrefs.SetInt("NewGame", 1);
		PlayerPrefs.SetInt("CoinStock", 5);
		PlayerPrefs.SetString("TimeTick",DateTime.Now.Ticks.ToString());
		PlayerPrefs.SetInt("Prize", 0);
		PlayerPrefs.SetInt("BigPrize", 0);
		PlayerPrefs.SetInt("SuperPrize", 0);
		PlayerPrefs.SetInt("Miss", 0);
		PlayerPrefs.Save();
	}

	private void coinAdd(){
		// TimeTick is kept as a string since PlayerPrefs has no 64-bit integer setter.
		coinStock = PlayerPrefs.GetInt("CoinStock");
		string saveTimeTick = PlayerPrefs.GetString("TimeTick");
		timeTick = Convert.ToInt64(saveTimeTick);
		// For example 1,500 s gives 1,500/60/10 = 2 coins.
		long elapsedSeconds = (DateTime.Now.Ticks - timeTick)/TimeSpan.TicksPerSecond;

		int waitTime = (int)elapsedSeconds/60/10;

		int coinCnt = coinStock+waitTime;
		// Capped at 5: 3 stored plus 4 earned gives 7, cut to 5; the extra coins are lost because
		// the timestamp still advances by all of waitTime.
		if(coinCnt >  5){
			coinCnt = 5;
		}

		// Hiding every coin first lets the loop below show at most coinCnt of them, filling from
		// the last index down.
		for(int i=(coins.Length -1) ; i>= 0 ;i--){
			coins[i].GetComponent<Renderer>().enabled = false;
		}

		// The timestamp moves on by the whole 10 minutes granted, so partial time carries over to
		// the next check.
		if(waitTime > 0){
			PlayerPrefs.SetInt("CoinStock", coinCnt);
			PlayerPrefs.SetString("TimeTick",(timeTick + waitTime*10*TimeSpan.TicksPerMinute).ToString());
			PlayerPrefs.Save();
		}

		for(int i=(coins.Length -1) ; i>= 0 ;i--){
			if(!coins[i].GetComponent<Renderer>().enabled){
				if(coinCnt == 0){
					break;
				}
				if(waitTime > 0){
					iTween.RotateTo(coins[i], iTween.Hash("y",1260,"time", 3.0f));
				}
				coins[i].GetComponent<Renderer>().enabled = true;
				// defaultPos is indexed alongside coins, so it needs at least as many entries.
				coins[i].transform.position = defaultPos[i].position;
				coinCnt --;
			}
		}
	}

	private void coinRotate(){
		// coinResetFlg is only ever set, so this spin over all coins runs just once, on the first
		// Update.
		if(!coinResetFlg){
			for(int i=0 ; i < coins.Length ;i++){
				iTween.RotateTo(coins[i], iTween.Hash("y",1260,"time", 3.0f));
			}
			coinResetFlg = true;
		}
	}

	private void startNFC(){
		float random = UnityEngine.Random.value;

		// A Random.value of 0.45 lands in the middle band and turns the ball yellow, which
		// BallOver later sets back to white.
		if(random < 0.3f){
			Instantiate(NFCEventsEffect[1], new Vector3(0.0f, 0.44592297f, -11.7437230f),Quaternion.identity);
			ResetCoin script = GameObject.Find("ResetCoinDoubleTap").GetComponent<ResetCoin>();
			script.setResetCoin();
		}else if(random >= 0.3f && random < 0.6f){
			Instantiate(NFCEventsEffect[0], new Vector3(0.0f, 0.44592297f, -11.7437230f),Quaternion.identity);
			GameObject.Find("Ball").GetComponent<Renderer>().material.color = Color.yellow;
		} else if(random >= 0.6f){
			Instantiate(NFCEventsEffect[3], new Vector3(0.0f, 0.44592297f, -11.7437230f),Quaternion.identity);
			WindMillRotate windMillScript = GameObject.Find("windmill").GetComponent<WindMillRotate>();
			windMillScript.stopRotate();
			BarRotate barScript = GameObject.Find("bar").GetComponent<BarRotate>();
			barScript.stopRotate();
		}
	}
}

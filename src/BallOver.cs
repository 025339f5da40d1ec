/*
 * When an object named Ball enters this trigger, a yellow ball is turned white and InsertCoin's
 * insertCoinFlg is cleared, which lets the next tap insert another coin.
 */
using UnityEngine;

public class BallOver : MonoBehaviour {

	//球がここにきたら。。。
	void OnTriggerEnter(Collider other) {

		if (other.gameObject.name == "Ball") {
			if (other.gameObject.GetComponent<Renderer>().material.color == Color.yellow) {
				other.gameObject.GetComponent<Renderer>().material.color = Color.white;
			}

			InsertCoin script = GameObject.Find("InsertCoint").GetComponent<InsertCoin>();
			script.insertCoinFlg = false;
		}
	}

	void OnTriggerExit(Collider other) {
		if (other.gameObject.name == "Ball") {
		}
	}
}

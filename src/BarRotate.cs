/*
 * Swings the object's x rotation in a loop: a 2-second turn to 320 degrees, a 0.25-second snap to
 * 335 with a sound, a 1-second hold, then back to 320. stopRotate holds it toward 335 for about 30
 * seconds before the loop resumes.
 */
using UnityEngine;

public class BarRotate : MonoBehaviour {

	private bool rotateStopFlg;
	private bool rotateFlg;
	private float time = 0;

	// Use this for initialization
	void Start () {
		iTween.RotateTo(this.gameObject, iTween.Hash("x", 320, "time", 2.0f, "oncomplete", "onComplete"));
	}
	
	void FixedUpdate () {
		if(rotateStopFlg){
			// Once more than 30 s of fixed-step time has passed, setting rotateFlg lets the else
			// branch's 1-second hold restart the loop.
			if(time > 30){
				rotateFlg = true;
				rotateStopFlg = false;
				iTween.RotateTo(this.gameObject, iTween.Hash("x", 320, "time", 2.0f, "oncomplete", "onComplete"));
				time = 0;
			}

			iTween.RotateTo(this.gameObject, iTween.Hash("x", 335, "time", 3.0f));
			time += Time.deltaTime;
		}else{
			if(rotateFlg){
				time += Time.deltaTime;
				if(time > 1){
					rotateFlg = false;
					iTween.RotateTo(this.gameObject, iTween.Hash("x", 320, "time", 2.0f, "oncomplete", "onComplete"));
					time = 0;
				}
			}
		}
	}

	/// <summary>
	/// iTween calls this when a 320-degree turn ends; rotateFlg stops a second snap until
	/// FixedUpdate clears it.
	/// </summary>
	private void onComplete() {
		if(!rotateFlg){
			rotateFlg = true;
			iTween.RotateTo(this.gameObject, iTween.Hash("x", 335, "time", 0.25f));

			AudioSource audio = GetComponent<AudioSource>();
			audio.Play();
		}
	}

	public void stopRotate(){
		rotateStopFlg = true;
	}
}

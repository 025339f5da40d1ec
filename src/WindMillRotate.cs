using UnityEngine;

/// <summary>
/// Turns the windmill about its z axis; stopRotate holds it still for about 30 seconds.
/// </summary>
public class WindMillRotate : MonoBehaviour {

	public float speed = 90.0f;

	private bool rotateStopFlg;
	private float time = 0;

	void FixedUpdate () {
		if(rotateStopFlg){
			time += Time.deltaTime;
			if(time > 30){
				rotateStopFlg = false;
				time = 0;
			}
		}else{
			transform.eulerAngles = transform.eulerAngles + new Vector3(0, 0, speed * Time.deltaTime);
		}
	}

	public void stopRotate(){
		rotateStopFlg = true;
	}
}

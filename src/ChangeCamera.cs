/*
 * Double-tapping this object switches the main camera between facing gameTarget and prizeTarget,
 * and each frame eases its rotation toward the chosen one. The tap handler is added in OnEnable
 * and removed on disable or destroy.
 */
using UnityEngine;

public class ChangeCamera : MonoBehaviour {

	public Camera mainCamera;
	public Transform gameTarget;
	public Transform prizeTarget;
	/// <summary>
	/// Slerp factor per second; at 5 and 0.02 s per frame the camera covers 10% of the remaining
	/// angle each frame.
	/// </summary>
	public float dumping = 5.0f;

	private bool gameTargetFlg = true;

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
		if( gesture.pickObject == gameObject){
			if(gameTargetFlg){
				gameTargetFlg = false;
			}else{
				gameTargetFlg = true;
			}
		}
	}

	// Update is called once per frame
	void Update () {
		Quaternion targetRotation;

		if(gameTargetFlg){
			targetRotation = Quaternion.LookRotation(gameTarget.position - mainCamera.transform.position, gameTarget.up);
		}else{
			targetRotation = Quaternion.LookRotation(prizeTarget.position - mainCamera.transform.position, prizeTarget.up);
		}

		mainCamera.transform.rotation = 
			Quaternion.Slerp(mainCamera.transform.rotation, targetRotation, dumping * Time.deltaTime);
	}
}

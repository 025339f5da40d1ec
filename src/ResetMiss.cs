using UnityEngine;

/// <summary>
/// After a miss, holds the miss object for waitTime seconds, then moves and turns it back to where
/// it was at Start.
/// </summary>
public class ResetMiss : MonoBehaviour {

	public float waitTime = 3.0f;

	private Vector3 defaultPos;
	private Vector3 defaultAngles;
	private bool prizeItemFlg;
	private float time = 0;

	// Use this for initialization
	void Start () {
		defaultPos = transform.position;
		defaultAngles = transform.eulerAngles;
	}

	// Update is called once per frame
	void Update () {
		if(prizeItemFlg){
			time += Time.deltaTime;
			if(time > waitTime){
				iTween.MoveTo(gameObject, defaultPos, 1.0f);
				iTween.RotateTo(gameObject, iTween.Hash("x", defaultAngles.x, "y", defaultAngles.y, "z", defaultAngles.z, "time", 1.0f));
				prizeItemFlg = false;
				time = 0;
			}
		}
	}

	public void setPrizeItemFlg(){
		prizeItemFlg = true;
	}
}

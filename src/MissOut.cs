/*
 * When the Ball enters this trigger, the saved miss count rises by one, missObjMesh gets a random
 * texture, and missObj follows the MVPathMiss01 path while tilting to 15 degrees.
 */
using UnityEngine;

public class MissOut : MonoBehaviour {

	public GameObject missObj;
	public GameObject missObjMesh;
	public Texture[] mainTex;
	
	void OnTriggerEnter(Collider other) {
		if (other.gameObject.name == "Ball") {
			int miss = PlayerPrefs.GetInt("Miss");
			PlayerPrefs.SetInt("Miss",miss+1);
			PlayerPrefs.Save();

			// The index is 0..11, so mainTex must hold at least 12 textures.
			int textureIndex = Random.Range(0, 12);
			missObjMesh.GetComponent<Renderer>().material.mainTexture = mainTex[textureIndex];

			iTween.MoveTo(missObj, iTween.Hash("path",iTweenPath.GetPath("MVPathMiss01"),
			                                   "time", 1.5f, "easetype", iTween.EaseType.easeOutSine,
			                                   "oncomplete", "moveComplete", "onCompleteTarget", gameObject));
			iTween.RotateTo(missObj, iTween.Hash("x",15,"time", 3.0f));
		}//if
	}

	/// <summary>
	/// iTween calls this through onCompleteTarget when the 1.5-second path move ends, then tells
	/// missObj's ResetMiss component.
	/// </summary>
	private void moveComplete() {
		ResetMiss script = missObj.transform.GetComponent<ResetMiss>();
		script.setPrizeItemFlg();
	}
}

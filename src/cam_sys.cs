/*
 * Waits a delay, then finds the active object named player and copies its local position onto this
 * object in every late update.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class cam_sys : MonoBehaviour{
	public GameObject player;
	public plane_sys plane_sys;
	public ai_sys ai_sys;
	
	public IEnumerator findplayer (float delay){
		yield return new WaitForSeconds(delay);
		player = GameObject.Find("player");
	}
	
	public void LateUpdate (){
		if(player)
			transform.localPosition = player.transform.localPosition;
	}
}

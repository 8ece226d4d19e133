using UnityEngine;
using System.Collections;

[System.Serializable]
public class BORN_ENEMY : MonoBehaviour{
	// The plane prefabs, in shop order.
	public GameObject[] enemy_all;
	public GameObject show_plane;
	
	public GameObject born (int id){
		GameObject plane = Instantiate(enemy_all[id]);
		plane.SetActive(true);
		return plane;
	}
	
	// The hangar shows one plane at a time.
	public plane_sys born_plane (int id){
		if(show_plane)
			Destroy(show_plane);
		show_plane = born(id);
		return (plane_sys)show_plane.GetComponent("plane_sys");
	}
	
	public GameObject born_player (){
		GameObject player = born(loading.plane_id);
		player.name = "player";
		return player;
	}
	
	// The enemies of a wave come one after another.
	public IEnumerator born_first_wave (int count){
		for(int i=0;i<count;i++){
			born(Random.Range(0,enemy_all.Length)).name = "enemy";
			yield return new WaitForSeconds(1);
		}
	}
	
	public IEnumerator born_last_wave (int count){
		return born_first_wave(count);
	}
}

using UnityEngine;

[System.Serializable]
public class plane_info : MonoBehaviour{
	public float max_hp;
	public float hp;
	
	public void Awake (){
		hp = max_hp;
	}
	
	// A weapon hit; the plane that runs out of hit points is destroyed and reported once.
	public void hit (float damage){
		if(hp<=0)
			return;
		hp -= damage;
		if(hp<=0){
			if(gameObject.name=="player")
				ingame_ui.player_dead = true;
			else
				ingame_ui.enemy_killed ++;
			Destroy(gameObject);
		}
	}
}

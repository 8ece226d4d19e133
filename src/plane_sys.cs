using UnityEngine;

[System.Serializable]
public class plane_sys : MonoBehaviour{
	// The plane's own weapons; a plane may lack any but the machine gun.
	public machinegun_sys machinegun_sys;
	public sniper_sys sniper_sys;
	public missile_con missile_con;
	public shootgun_sys shootgun_sys;
	
	public float plane_speed;
	public float plane_enegy;
	public float plane_enegy_max;
	public bool plane_out_enegy;
	public float missile_damage;
	public int missile_count;
}

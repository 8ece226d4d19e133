/*
 * Holds sniper damage, a reload value and its maximum; it has no behaviour.
 */
using UnityEngine;

[System.Serializable]
public class sniper_sys : MonoBehaviour{
	public float sniper_damage;
	public float sniper_reload;
	public float sniper_reload_max;
}

/*
 * Holds shotgun damage, a reload value and its maximum; it has no behaviour.
 */
using UnityEngine;

[System.Serializable]
public class shootgun_sys : MonoBehaviour{
	public float shootgun_damage;
	public float shootgun_reload;
	public float shootgun_reload_max;
}

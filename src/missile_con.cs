/*
 * Holds a missile reload value and its maximum; it has no behaviour.
 */
using UnityEngine;

[System.Serializable]
public class missile_con : MonoBehaviour{
	public float missile_reload;
	public float missile_reload_max;
}

using UnityEngine;

[System.Serializable]
public class machinegun_sys : MonoBehaviour{
	public float machinegun_damage;
	// One entry a gun: where it fires from.
	public Vector3[] weapon_fire;
	public bool machinegun_overheat;
	public float machinegun_overheat_count;
	public float machinegun_overheat_max;
}

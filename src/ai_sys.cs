/*
 * An empty component; host.planes adds one to each plane prefab.
 */
using UnityEngine;

[System.Serializable]
public class ai_sys : MonoBehaviour{
}

// Stand-in for NGUI: the label and the one helper that the scripts call.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
}

public static class NGUITools
{
	public static void SetActiveChildren(GameObject go, bool state)
	{
		foreach (Transform child in go.transform.children) child.gameObject.SetActive(state);
	}
}

/*
 * Holds static fields that carry choices across scene loads. Its scene waits 2 s and then opens
 * the scene named in levelname.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class loading : MonoBehaviour{
	//1.mainbar
	//2.test
	//3.test2
	[System.NonSerialized]
	public static bool acefight;
	[System.NonSerialized]
	public static string levelname;
	[System.NonSerialized]
	public static int plane_id;
	[System.NonSerialized]
	public static bool gamestart;
	[System.NonSerialized]
	public static bool showad;
	
	public IEnumerator Start (){
		// Restores volume before the jump to the target scene.
		AudioListener.volume = 1f;
		yield return new WaitForSeconds(2);
		
		Application.LoadLevel(levelname);
	}
	
	public void Main (){}
    public void OnEnable()
    {
        Debug.Log("+++ loading.OnEnable() : Void");
        Adunion4Unity.Instance.HiddenVideoIcon();
    }
}

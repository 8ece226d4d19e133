/*
 * After a 2 s splash, sends first-time players to help once, otherwise to the main menu.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class logo : MonoBehaviour{
	
	 
	
	public IEnumerator Start (){
		
	 
		
		yield return new WaitForSeconds(2);
		
		if(PlayerPrefs.GetInt("help")==0){
			PlayerPrefs.SetInt("help",1);
			Application.LoadLevel("help");
		}else{
			Application.LoadLevel("mainbar");
		}
	}
	
	public void Main (){
		
	}
}

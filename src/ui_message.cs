/*
 * On click, calls the method named func on target with values as its only argument, and raises no
 * error if nothing receives it.
 */
using UnityEngine;

[System.Serializable]
public class ui_message : MonoBehaviour{
		public GameObject target;
		public int values;
		public string func;
		
	    public void OnClick(){
	        target.SendMessage(func, values, SendMessageOptions.DontRequireReceiver);
	    }
	    public void Main() {}
}

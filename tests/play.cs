// Each test starts from a first launch: no saved prefs, the loading statics and the ad bridge at rest,
// the scene built by the example's host and the game's output caught.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class play{
	public static StringWriter output;
	public static string log => output.ToString();
	
	public static void fresh (string scene){
		PlayerPrefs.DeleteAll();
		loading.acefight = loading.gamestart = loading.showad = false;
		loading.plane_id = 0;
		Time.timeScale = 1;
		Adunion4Unity.Instance.HiddenVideoIcon();
		AdVedioCallBack.Instance.CancelPauseAd();
		AdVedioCallBack.Instance.isPause = false;
		AdVedioCallBack.Instance.SetCallback(null);
		AdPayCallback.Instance.SetCallback(null);
		Console.SetOut(output = new StringWriter());
		host.start(scene);
	}
	
	// A battle of the saved mission on plane 0, after its first frames.
	public static ingame_ui battle (int mission, bool ace = false){
		fresh("test");
		PlayerPrefs.SetInt("mission",mission);
		loading.acefight = ace;
		run("wait 0.1");
		return get<ingame_ui>("ingame_ui");
	}
	
	// Ends the ad's pause with a touch off the video icon and waits for the score.
	public static void finish (){
		run("wait 4.3;touch 100 600;wait 2");
	}
	
	public static void run (string commands){
		foreach(string command in commands.Split(';'))
			host.command(command);
	}
	
	public static T get<T> (string name) where T : Component {
		return (T)GameObject.Find(name).GetComponent(typeof(T).Name);
	}
	
	public static string text (string name){
		return get<UILabel>(name).text;
	}
	
	public static bool shown (string name){
		return GameObject.Find(name);
	}
	
	public static float bar (string name){
		return GameObject.Find(name).transform.localScale.x;
	}
	
	public static int pref (string key){
		return PlayerPrefs.GetInt(key);
	}
	
	public static int count (string name){
		return Engine.objects.Count(o => o.name == name);
	}
}

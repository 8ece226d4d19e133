/*
 * Parses comma-separated payment results; when the first field is "1" it sets the NoAds preference
 * that Adunion4Unity checks before banners and full-screen ads, then runs the action registered
 * through SetCallback with the third field.
 */
using UnityEngine;

public class AdPayCallback : MonoBehaviour {
	System.Action<string> callback_Str;

	static AdPayCallback mInstance;
	public static AdPayCallback Instance{
		get{
			return mInstance;
		}
	}

	void Awake ()
	{
		Debug.Log("+++AdPayCallback Awake: ");
		mInstance = this;
		DontDestroyOnLoad(gameObject);
	}
	public void handleResult(string result){
		Debug.Log("+++AdPayCallback handleResult: " + result);
		if (!string.IsNullOrEmpty(result)) {
			string[] results = result.Split(',');
			if (results[0].Equals("1")) {
				Debug.Log("+++AdPayCallback payid : " + results[1] );
				Debug.Log("+++AdPayCallback payStr : " + results[2] );
				//如果支付成功  假如这个payid 是去广告类型的
				//调用这个方法 去除广告功能
				CheckADFree(int.Parse(results[1]));

				//购买成功的话 执行回掉
				if (callback_Str != null) {
					callback_Str (results [2]);
					// Cleared after one use, so each purchase needs a fresh SetCallback and a
					// repeated result does not run it again.
					callback_Str = null;
				}
				return;
			}
		}
	}


	//支付回调方式
	public void SetCallback(System.Action<string> action) {
		callback_Str = action;
	}

	/**
     * 支付成功，去除广告
     * @param payID
     */
	public void CheckADFree(int payID) {
		PlayerPrefs.SetInt("NoAds", 1);
	}
}

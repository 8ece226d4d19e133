/*
 * Runs delayed full-screen ads and a video double-reward flow on top of Adunion4Unity, on an
 * object kept across scene loads. ShowDelayFullScreen restarts IEShowDelay, which waits a delay
 * chosen by ad number and then shows the ad. For ad number "12" it also pauses the game, shows the
 * video icon and registers DoubleRewardCallBack. LateUpdate turns a tap on that icon into
 * ShowVideoAd("14") and any touch into unpausing. handleResult then runs the registered action
 * once when the result parses to 1.
 */
using UnityEngine;
using System;
using System.Collections;

public class AdVedioCallBack : MonoBehaviour
{
    System.Action callback;

    static AdVedioCallBack mInstance;
    public bool isPause = false;//广告界面是否暂停游戏
    public static AdVedioCallBack Instance
    {
        get
        {
            return mInstance;
        }
    }

    void Awake()
    {
        Debug.Log("+++AdVedioCallBack Awake: ");
        mInstance = this;
        DontDestroyOnLoad(gameObject);
    }
    public void handleResult(string result)
    {
        Debug.Log("+++AdVedioCallBack handleResult: " + result);
        int resultMsg;
        if (!string.IsNullOrEmpty(result))
        {
            resultMsg = int.Parse(result);
            if (resultMsg == 1)
            {
                Debug.Log("+++AdVedioCallBack");
                if (callback != null)
                {
                    callback();
                    callback = null;
                }
            }
        }
    }

    public void SetCallback(System.Action action)
    {
        callback = action;
    }

    IEnumerator IEShowDelay(string adNumber)
    {
        float randTime = 0f;
        Debug.Log("+++ IEnumerator IEShowDelay()");
        if (adNumber == "11")
        {
            randTime = 5f;
        }
        else if (adNumber == "12")
        {
            randTime = 4f;
        }
        else
        {
            randTime = 0.3f;
        }
        // Real time is used because timeScale can be 0 while paused; "12" shows its ad 4 seconds
        // after the call, and any number other than "11" or "12" after 0.3 seconds.
        float endTime = Time.realtimeSinceStartup + randTime;
        while (Time.realtimeSinceStartup < endTime)
        {
            yield return 0;
        }

        Adunion4Unity.Instance.ShowFullScreenAd(adNumber);
        if (adNumber == "12")
        {
            isPause = true;
            Time.timeScale = 0f;//暂停游戏
            Adunion4Unity.Instance.ShowVideoIcon();
            this.SetCallback(Adunion4Unity.Instance.DoubleRewardCallBack);
        }
        Debug.Log("+++ Show Delay Ad after " + randTime + " seconds");
    }

    public void ShowDelayFullScreen(string adNumber)
    {
        CancelPauseAd();
        Debug.Log("+++ void ShowDelayFullScreen(string adNumber)");
        // Started by name so CancelPauseAd can stop it with StopCoroutine(string), which only
        // stops coroutines started that way; cancelling first leaves at most one pending ad.
        StartCoroutine("IEShowDelay", adNumber);
    }

    public void CancelPauseAd()
    {
        Debug.Log("+++ void CancelPauseAd()");
        StopCoroutine("IEShowDelay");
    }

    public void LateUpdate()
    {
        if (Adunion4Unity.Instance.CheckInVideoIconArea())
        {
            Adunion4Unity.Instance.ShowVideoAd("14");
        }
        // Any touch ends the pause, including the same tap that opened the video just above.
        if (Input.touchCount > 0 && isPause)
        {
            isPause = false;
            Time.timeScale = 1f;
        }
    }

    public void CleanButton()
    {
        GameObject.Find("ad3 (1)").SetActive(false);
        GameObject.Find("ad3 (2)").SetActive(false);
        GameObject.Find("ad3").SetActive(false);
        GameObject.Find("ad2").SetActive(false);
    }

}

/*
 * Lazily created singleton that wraps static calls on native Android ad and payment classes
 * through AndroidJavaClass. Reading Instance for the first time runs Init, which initialises both
 * native classes with the current activity and creates the two callback objects whose names it
 * registers natively, so AdVedioCallBack.Instance and AdPayCallback.Instance exist only after
 * that. Banner and full-screen ads are skipped once NoAds is nonzero. The double-reward region
 * tracks whether the video icon is shown, hit-tests touches against it natively and pays
 * battleReward into the money preference.
 */
using System;
using UnityEngine;

public class Adunion4Unity
{
    private readonly string AndroidAdClassName = "com.ltsdk.Sdk4Unity";
    private readonly string UnityPlayerName = "com.unity3d.player.UnityPlayer";
    private readonly string AndroidPayClassName = "com.ltjoy.LtPaySdk2.LtPayJoy";

    private static Adunion4Unity mInstance;

    AndroidJavaClass mAndroidAdClass;
    AndroidJavaClass mAndroidPayClass;
    AndroidJavaObject mAndroidGameObj;

    AndroidJavaObject mActivity;

    public static Adunion4Unity Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new Adunion4Unity();
                mInstance.Init();
            }

            return mInstance;

        }
    }

    private void Init()
    {
        if (null == mAndroidAdClass)
        {
            mAndroidAdClass = new AndroidJavaClass(AndroidAdClassName);
        }
        if (null == mAndroidPayClass)
        {
            mAndroidPayClass = new AndroidJavaClass(AndroidPayClassName);
        }


        if (null == mActivity)
        {
            // currentActivity is read from the Unity player class; the using block disposes only
            // the class reference, while the activity object stays in mActivity.
            using (AndroidJavaClass jcup = new AndroidJavaClass(UnityPlayerName))
            {
                mActivity = jcup.GetStatic<AndroidJavaObject>("currentActivity");
            }
        }

        if (mAndroidAdClass != null && mActivity != null) { mAndroidAdClass.CallStatic("init", mActivity); }
        if (mAndroidPayClass != null && mActivity != null) { mAndroidPayClass.CallStatic("onCreate", mActivity); }

        //广告csllback
        GameObject vedioCallback = new GameObject();
        vedioCallback.name = "AdVedioCallBack";
        // The name is registered before AddComponent; the component's Awake then sets
        // AdVedioCallBack.Instance.
        SetHandleName(vedioCallback.name);
        vedioCallback.AddComponent<AdVedioCallBack>();

        //支付callback
        GameObject payCallback = new GameObject();
        payCallback.name = "PayCallback";
        // The pay class receives only the name, whereas SetHandleName also passes the activity.
        if (mAndroidPayClass != null) { mAndroidPayClass.CallStatic("setHandleName", payCallback.name); }
        payCallback.AddComponent<AdPayCallback>();


    }

    private void SetHandleName(string name)
    {
        mAndroidAdClass.CallStatic("setHandleName", mActivity, name);
    }

    public void ShowBanner(string position)
    {
        // Any nonzero NoAds value, as set by AdPayCallback.CheckADFree, suppresses the banner;
        // otherwise this only logs.
        int removeAd = PlayerPrefs.GetInt("NoAds", 0);
        if (removeAd != 0)
        {
            return;
        }
        Debug.Log("+++ ShowBanner: " + position);
    }

    public void CloseBanner()
    {
        Debug.Log("+++ CloseBanner: ");
    }


    public void ShowFullScreenAd(string type)
    {
        int removeAd = PlayerPrefs.GetInt("NoAds", 0);
        if (removeAd != 0)
        {
            return;
        }
        Debug.Log("+++ ShowFullScreenAd: " + type);

        mAndroidAdClass.CallStatic("showFullAd", mActivity, type);
    }

    public void ShowVideoAd(string type)
    {
        Debug.Log("+++ ShowVideoAd: " + type);
        mAndroidAdClass.CallStatic("showVideo", mActivity, type);
    }

    public void MoreGame()
    {
        Debug.Log("+++ MoreGame: ");
    }

    public void ExitGame()
    {
        if (mAndroidAdClass != null)
        {
            Debug.Log("+++ ExitGame: ");
            mAndroidAdClass.CallStatic("showExitDialog", mActivity, "Are you sure exit game?");
        }
    }

    public void Toast(string msg)
    {
        Debug.Log("+++ Show Toast:" + msg);
        mAndroidAdClass.CallStatic("showAlertDialog", msg);
    }

    public void Pay(int payid, string payStr)
    {
        if (mAndroidPayClass != null)
        {
            Debug.Log("+++ pay id: " + payid);
            Debug.Log("+++ pay Str: " + payStr);

            mAndroidPayClass.CallStatic("doCharge", payid, payStr);
        }
    }

#region 视频双倍奖励
    /// <summary>
    /// Set and cleared only by ShowVideoIcon and HiddenVideoIcon; while false, CheckInVideoIconArea
    /// returns false.
    /// </summary>
    bool isShowVideoIcon = false;

    /// <summary>
    /// Base amount for the double-reward flow, read by DoubleRewardCallBack and not assigned in
    /// this class.
    /// </summary>
    public int battleReward = 0;

    /// <summary>
    /// Shows twice the given amount; with coin 30 the toast reads Gold: 60.
    /// </summary>
    public void ShowVideoRewardDlg(int coin)
    {
        string rewards = string.Format("Congratulations! Get a double rewards, Gold: {0}", coin * 2);
        Adunion4Unity.Instance.Toast(rewards);
    }

    public void ShowVideoRewardDlg()
    {
        string rewards = string.Format("Congratulations! Get video rewards, Gold: {0}", 100);
        Adunion4Unity.Instance.Toast(rewards);
    }
    /*  *
imgname                 图片名字  
posid                    1左上角，2右上角，3居中， 4左边中部，5右边中部  
x                            图片相对所在位置的偏移量  
y                            图片相对所在位置的偏移量  
w                         图片宽度 -1  设置为屏幕宽度 -2 设置为屏幕高度  空全部值置为0 表示使用包装图片大小  
h                         图片高度 -1  设置为屏幕宽度 -2 设置为屏幕高度  空全部置为0 表示使用包装图片大小  
animation        图片是否有动画效果  
 */
    public void ShowVideoIcon(string imgName, string position, int x, int y, int w, int h, bool animation)
    {
        isShowVideoIcon = true;

        mAndroidAdClass.CallStatic("showVideoIcon", imgName, position, x, y, w, h, animation);
    }

    public void HiddenVideoIcon()
    {
        isShowVideoIcon = false;
        mAndroidAdClass.CallStatic("hiddenVideoIcon");
    }
    //显示右下角视频图标
    public void ShowVideoIcon()
    {
        // All-zero offsets and sizes, per the parameter notes above, use the image's own size.
        ShowVideoIcon("doublereward_icon", "14", 0, 0, 0, 0, true);

    }
    //右下角视频图标 点击检测
    public bool CheckInVideoIconArea()
    {
        if (!isShowVideoIcon) { return false; }
        // Only the first touch in its Began phase counts, so a held finger triggers at most once;
        // the hit test itself is done natively with screen coordinates.
        if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)
        {
            float x = Input.GetTouch(0).position.x;
            float y = Input.GetTouch(0).position.y;
            bool flag = mAndroidAdClass.CallStatic<bool>("checkVideoIconClick", x, y);
            Debug.Log("+++ CheckInVideoIconArea : x: " + x + " y: " + y + "flag: " + flag);
            return flag;
        }
        return false;
    }

    public void OnBtnClick(GameObject temp)
    {
        String clickPoint = temp.name;
        Debug.Log("+++ Click " + clickPoint);
        // "15" and "16" are neither "11" nor "12", so these buttons show their ad after 0.3
        // seconds without pausing.
        if (clickPoint == "quit_button")
        {

            AdVedioCallBack.Instance.ShowDelayFullScreen("15");
        }
        else if (clickPoint == "start")
        {

            AdVedioCallBack.Instance.ShowDelayFullScreen("16");
        }
        else if (clickPoint == "back_button")
        {

            AdVedioCallBack.Instance.ShowDelayFullScreen("16");
        }
    }

    /**
     * 双倍领奖回掉
     */

    public void DoubleRewardCallBack()
    {
        // Runs once from AdVedioCallBack.handleResult after IEShowDelay registered it; with
        // battleReward 50, money rises by 50 and the toast shows 100.
        Adunion4Unity.Instance.HiddenVideoIcon();
        PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money") + battleReward);
        Adunion4Unity.Instance.ShowVideoRewardDlg(battleReward);
    }
#endregion
}

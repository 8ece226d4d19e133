// The ad and payment bridge's jobs, through Adunion4Unity.Instance and the SDK stand-ins.
using com.unity3d.player;
using UnityEngine;
using Xunit;
using static play;

/// <summary>
/// Each test starts from play's fresh or battle and checks the text that the SDK classes and bridge
/// print to the log.
/// </summary>
public class bridge_tests{
	[Fact]
	public void sdk_start_keeps_both_callback_objects_and_each_sdk_answers_its_own (){
		fresh("logo");
		// Engine.run rounds 2.1 s to 42 frames of 0.05 s, one frame past the logo's two seconds,
		// so the first launch has already moved on to help.
		run("wait 2.1");
		Assert.Equal("help",Engine.scene);
		// Engine.load kills every object not kept, and Find sees only live ones, so finding both
		// by name shows that they outlived the scene change.
		Assert.Same(AdVedioCallBack.Instance,get<AdVedioCallBack>("AdVedioCallBack"));
		Assert.Same(AdPayCallback.Instance,get<AdPayCallback>("PayCallback"));
		Adunion4Unity.Instance.ShowVideoAd("14");
		Adunion4Unity.Instance.Pay(1,"coins");
		Assert.Contains("+++AdVedioCallBack handleResult: 1",log);
		Assert.Contains("+++AdPayCallback handleResult: 0,1,coins",log);
	}
	
	[Theory]
	[InlineData("11",5)]
	[InlineData("12",4)]
	[InlineData("13",0.3)]
	public void full_screen_ad_waits_the_delay_of_its_number (string number, float delay){
		fresh("logo");
		AdVedioCallBack.Instance.ShowDelayFullScreen(number);
		// The two runs bracket the delay by 0.1 s on each side; for "13" and 0.3, nothing shows
		// after 0.2 s and the ad shows by 0.4 s.
		Engine.run(delay - 0.1f);
		Assert.DoesNotContain("full-screen ad",log);
		Engine.run(0.2f);
		Assert.Contains("full-screen ad " + number,log);
	}
	
	[Fact]
	public void full_screen_ads_are_skipped_after_noads_and_stop_when_cancelled (){
		fresh("logo");
		PlayerPrefs.SetInt("NoAds",1);
		AdVedioCallBack.Instance.ShowDelayFullScreen("13");
		Engine.run(0.5f);
		PlayerPrefs.SetInt("NoAds",0);
		AdVedioCallBack.Instance.ShowDelayFullScreen("11");
		// The cancel drops the pending "11" ad, even though the 6 s run passes its 5 s delay.
		AdVedioCallBack.Instance.CancelPauseAd();
		Engine.run(6);
		Assert.DoesNotContain("full-screen ad",log);
	}
	
	[Theory]
	[InlineData("quit_button","15")]
	[InlineData("start","16")]
	[InlineData("back_button","16")]
	[InlineData("next_button",null)]
	public void a_clicked_button_shows_the_ad_of_its_name (string button, string number){
		fresh("logo");
		Adunion4Unity.Instance.OnBtnClick(new GameObject(button));
		Engine.run(0.4f);
		// For next_button the text is "full-screen ad " alone, so no full-screen ad may show at
		// all.
		Assert.Equal(number != null,log.Contains("full-screen ad " + number));
	}
	
	[Fact]
	public void rewarded_video_runs_its_callback_once (){
		fresh("logo");
		int rewards = 0;
		AdVedioCallBack.Instance.SetCallback(() => rewards++);
		Adunion4Unity.Instance.ShowVideoAd("14");
		// The second video plays too, but the reward count stays at 1.
		Adunion4Unity.Instance.ShowVideoAd("14");
		Assert.Equal(1,rewards);
	}
	
	[Fact]
	public void double_reward_after_a_won_battle_pays_the_battle_again (){
		battle(0);
		ingame_ui.enemy_killed = 2;
		run("wait 4.3");
		Assert.True(AdVedioCallBack.Instance.isPause);
		Assert.Equal(0f,Time.timeScale);
		// With a width of 1280, the point (1200, 100) falls in the video icon's 200-px corner
		// square (x at least 1080, y at most 200).
		run("touch 1200 100");
		Assert.Contains("video 14 played to its end",log);
		Assert.Equal(1f,Time.timeScale);
		run("wait 2");
		// 4000 is the battle's 2000 paid twice.
		Assert.Equal(4000,pref("money"));
		Assert.Contains("Gold: 4000",log);
	}
	
	[Fact]
	public void unpaid_purchase_changes_nothing_and_a_paid_one_removes_ads_once (){
		fresh("logo");
		int bought = 0;
		AdPayCallback.Instance.SetCallback(item => bought++);
		Adunion4Unity.Instance.Pay(3,"noads");
		Assert.Equal(0,bought);
		Assert.Equal(0,pref("NoAds"));
		// The billing stand-in never pays: the paid answers come from this test alone.
		UnityPlayer.UnitySendMessage("PayCallback","handleResult","1,3,noads");
		// The same paid answer a second time must neither call the callback again nor change
		// NoAds.
		UnityPlayer.UnitySendMessage("PayCallback","handleResult","1,3,noads");
		Assert.Equal(1,bought);
		Assert.Equal(1,pref("NoAds"));
	}
	
	[Fact]
	public void exit_dialog_toast_banner_and_more_games_reach_the_sdk (){
		fresh("logo");
		Adunion4Unity ad = Adunion4Unity.Instance;
		ad.ExitGame();
		ad.Toast("hello");
		ad.ShowBanner("top");
		ad.CloseBanner();
		ad.MoreGame();
		// Once NoAds is set, ShowBanner("bottom") never reaches the log.
		PlayerPrefs.SetInt("NoAds",1);
		ad.ShowBanner("bottom");
		Assert.Contains("exit dialog: Are you sure exit game?",log);
		Assert.Contains("alert: hello",log);
		Assert.Contains("ShowBanner: top",log);
		Assert.Contains("CloseBanner",log);
		Assert.Contains("MoreGame",log);
		Assert.DoesNotContain("ShowBanner: bottom",log);
	}
}

/*
 * Runs one battle scene. Start sizes the enemy count from the saved mission number, spawns the
 * player and the first wave, and points the camera at the player's plane. Update watches the
 * static kill count and player_dead flag, spawns the last wave once the first is cleared, and
 * calls battle_end. battle_end starts show_score once per battle, guarded by battleend. show_score
 * shows the result panel, then writes the outcome to PlayerPrefs and may load another map through
 * the loading scene. Each frame Update also scales the weapon and energy bars from the plane's
 * overheat, reload and energy values.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ingame_ui : MonoBehaviour{
	public GameObject music;
	public bool help;
	public AudioClip ui_sound;
	public AudioClip win_sound;
	public AudioClip lose_sound;
	 
	//battle
	public UILabel mission_com_uilabel;
	public GameObject killed;
	public UILabel killed_uilabel;
	public GameObject reward;
	public GameObject coin;
	public UILabel reward_uilabel;
	public GameObject finalbar;
	public GameObject statebar;
	public bool battleend;
	public bool lastwave;
	public BORN_ENEMY born_enemy;
	public int total_enemy;
	/// <summary>
	/// Kills needed before the last wave spawns: 40% of total_enemy, rounded down.
	/// </summary>
	public int first_wave;
	/// <summary>
	/// Static so other scripts can report kills without a reference. Statics outlive scene loads,
	/// so Start resets this to 0 for each battle.
	/// </summary>
	[System.NonSerialized]
	public static int enemy_killed;
	
	[System.NonSerialized]
	public static bool player_dead;
	
	//controller
	public GameObject missile_bar;
	public GameObject missile_no;
	public GameObject machinegun_bar;
	public GameObject machinegun_no;
	public GameObject shootgun_bar;
	public GameObject shootgun_no;
	public GameObject sniper_bar;
	public GameObject sniper_no;
	public GameObject energy_bar;
	public GameObject energy_no;
	public UILabel mission_uilabel;
	
	//cam
	public cam_sys cam_sys;
	public GameObject player;
	public Transform grounp0;
	
	public IEnumerator Start (){
		if(!loading.showad){
			if(!help){
				checkad();
			}
		}

		// Mission 5 gives 2 + 2.63 = 4 enemies after truncation. Mission 20 gives 4 + 3.92 = 7.
		if(PlayerPrefs.GetInt("mission")<10)
			total_enemy = (int)(2 + (PlayerPrefs.GetInt("mission")/1.9f));
		else
			total_enemy = (int)(4 + (PlayerPrefs.GetInt("mission")/5.1f));
			
		// Seven enemies give 2.8, truncated to 2. For missions 0 and 1 the total is 2 and this
		// gives 0, so Update's first-wave check is true as soon as the plane exists.
		first_wave = (int)(total_enemy*0.4f);

		if(!help){
			// Update does nothing until cam_sys.plane_sys is set here.
			player = born_enemy.born_player();
				player.transform.parent = grounp0;
				StartCoroutine(cam_sys.findplayer(0));
				cam_sys.player = player;
				cam_sys.plane_sys = (plane_sys)player.GetComponent("plane_sys");
				cam_sys.ai_sys = (ai_sys)player.GetComponent("ai_sys");
			
			if(!loading.acefight){
				StartCoroutine(born_enemy.born_first_wave(first_wave));
			}else{
				// A single enemy spawns and one kill wins. first_wave keeps its mission-based
				// value.
				total_enemy = 1;
				StartCoroutine(born_enemy.born_first_wave(1));
			}
		}			
		
		// These resets run before the first yield, so they happen before Update first reads them.
		lastwave = false;
		battleend = false;
		player_dead = false;
		enemy_killed = 0;
		// With ads on, ad_setup requests an interstitial after 2 s, and ad_show follows 2 s later.
		yield return new WaitForSeconds(2f);
		if(loading.showad){
			ad_setup();
			yield return new WaitForSeconds(2f);
			ad_show();
		}
	}	//start
	
	public void battle_end (bool win){
		AdVedioCallBack.Instance.ShowDelayFullScreen("12");
		// Update can report the end on several frames; this flag lets the score sequence start
		// only once.
		if(!battleend){
			music.SetActive(false);
			battleend = true;
			StartCoroutine(show_score(win));
		}
	}
	
	 
	//show score
	public IEnumerator show_score (bool win){
		// What the battle pays, which the double reward after the battle pays again.
		Adunion4Unity.Instance.battleReward = !win ? 0 : loading.acefight ? 10500 : reward_uilabel.text == "20000" ? 20000 : 2000;
		// Leaves 5 s of battle on screen before the result panel appears.
		yield return new WaitForSeconds(5f);
		if(win){
			NGUITools.SetActiveChildren(reward,true);
			NGUITools.SetActiveChildren(killed,true);
			AudioSource.PlayClipAtPoint(win_sound,Vector3.zero);
		}else{
			AudioSource.PlayClipAtPoint(lose_sound,Vector3.zero);
			NGUITools.SetActiveChildren(reward,false);
			NGUITools.SetActiveChildren(killed,false);
		}
		
		NGUITools.SetActiveChildren(statebar,false);
		
		mission_com_uilabel.text = PlayerPrefs.GetInt("mission").ToString();
		// Shows the kill tally, for example "7 / 7" on a mission win.
		killed_uilabel.text = enemy_killed.ToString() + " / " + total_enemy;
		NGUITools.SetActiveChildren(finalbar,true);
		
		yield return new WaitForSeconds(0.5f);
		
		if(win){
			//result
			if(loading.acefight){
				// The ace level rises by one per ace win but stops at 14.
				if(PlayerPrefs.GetInt("ace")+1<15)
					PlayerPrefs.SetInt("ace",PlayerPrefs.GetInt("ace")+1);
				
				reward_uilabel.text = "10500";
				
				PlayerPrefs.SetInt("money",PlayerPrefs.GetInt("money")+10500);
				
				if(!loading.showad){
					if(!help){
						ad_show();
					}
				}
				
			}else{
				// A mission win advances the saved mission and pays 20000 if the reward label
				// already reads "20000", otherwise 2000.
				PlayerPrefs.SetInt("mission",PlayerPrefs.GetInt("mission")+1);
				if(reward_uilabel.text == "20000")
					PlayerPrefs.SetInt("money",PlayerPrefs.GetInt("money")+20000);
				else
					PlayerPrefs.SetInt("money",PlayerPrefs.GetInt("money")+2000);
					
				// At missions 5, 10, 16, 22, 28 and 34 the next map (level 1 to 6) loads through
				// the loading scene with music_no reset. At 40 it returns to test1 and level 0.
				if(PlayerPrefs.GetInt("mission")==5){
					loading.levelname = "test2";
					PlayerPrefs.SetInt("music_no",0);
					PlayerPrefs.SetInt("level",1);
					Application.LoadLevel("loading");
				}else if(PlayerPrefs.GetInt("mission")==10){
					loading.levelname = "test3";
					PlayerPrefs.SetInt("music_no",0);
					PlayerPrefs.SetInt("level",2);
					Application.LoadLevel("loading");
				}else if(PlayerPrefs.GetInt("mission")==16){
					loading.levelname = "test4";
					PlayerPrefs.SetInt("music_no",0);
					PlayerPrefs.SetInt("level",3);
					Application.LoadLevel("loading");
				}else if(PlayerPrefs.GetInt("mission")==22){
					loading.levelname = "test5";
					PlayerPrefs.SetInt("music_no",0);
					PlayerPrefs.SetInt("level",4);
					Application.LoadLevel("loading");
				}else if(PlayerPrefs.GetInt("mission")==28){
					loading.levelname = "test6";
					PlayerPrefs.SetInt("music_no",0);
					PlayerPrefs.SetInt("level",5);
					Application.LoadLevel("loading");
				}else if(PlayerPrefs.GetInt("mission")==34){
					loading.levelname = "test7";
					PlayerPrefs.SetInt("music_no",0);
					PlayerPrefs.SetInt("level",6);
					Application.LoadLevel("loading");
				}else if(PlayerPrefs.GetInt("mission")==40){
					loading.levelname = "test1";
					PlayerPrefs.SetInt("music_no",0);
					PlayerPrefs.SetInt("level",0);
					Application.LoadLevel("loading");
				}
			}
		}else{
			//result
			reward_uilabel.text = "0";
			if(loading.acefight){
				// The ace level drops by one per ace loss but never below 1 through this path.
				if(PlayerPrefs.GetInt("ace")-1>0)
					PlayerPrefs.SetInt("ace",PlayerPrefs.GetInt("ace")-1);
			}
					
		}
		
	}//show score
	
	public void Update (){
		mission_uilabel.text = enemy_killed.ToString() + " / " + total_enemy;
		
		if(cam_sys.plane_sys){
			
			//battle set up
			if(!help){
				// Spawns the remaining total_enemy - first_wave enemies exactly once; lastwave
				// blocks repeats. In an ace fight no wave spawns and the flag is only set.
				if(enemy_killed==first_wave && !lastwave){
					if(!loading.acefight){
						StartCoroutine(born_enemy.born_last_wave(total_enemy-first_wave));
						lastwave = true;
					}else
						lastwave = true;
				}
				
				if(enemy_killed>=total_enemy && !battleend){
					//win
					battle_end(true);
				}
				
				
				if(player_dead && !battleend){
					//lose
					battle_end(false);
				}
			}
	
			// The bar width is the unused share of the limit. Overheat max 10 with count 3 gives a
			// scale of 0.7.
			float machinegun = (cam_sys.plane_sys.machinegun_sys.machinegun_overheat_max-cam_sys.plane_sys.machinegun_sys.machinegun_overheat_count)/cam_sys.plane_sys.machinegun_sys.machinegun_overheat_max;
			Vector3 machinegun_scale = machinegun_bar.transform.localScale;
			machinegun_scale.x = machinegun;
			machinegun_bar.transform.localScale = machinegun_scale;
			
			// Energy max 100 with plane_enegy 25 gives 0.75.
			float energy = (cam_sys.plane_sys.plane_enegy_max-cam_sys.plane_sys.plane_enegy)/cam_sys.plane_sys.plane_enegy_max;
			Vector3 energy_scale = energy_bar.transform.localScale;
			energy_scale.x = energy;
			energy_bar.transform.localScale = energy_scale;
			
			if(cam_sys.plane_sys.machinegun_sys.machinegun_overheat){
				// activeSelf is checked first, so SetActive runs only when the state changes.
				if(!machinegun_no.activeSelf)
					machinegun_no.SetActive(true);
			}else{
				if(machinegun_no.activeSelf)
					machinegun_no.SetActive(false);
			}
	
			
			if(cam_sys.plane_sys.sniper_sys){
				float sniper = (cam_sys.plane_sys.sniper_sys.sniper_reload_max-cam_sys.plane_sys.sniper_sys.sniper_reload)/cam_sys.plane_sys.sniper_sys.sniper_reload_max;
				Vector3 sniper_scale = sniper_bar.transform.localScale;
				sniper_scale.x = sniper;
				sniper_bar.transform.localScale = sniper_scale;
				
				if(cam_sys.plane_sys.sniper_sys.sniper_reload > 0.0f){
					if(!sniper_no.activeSelf)
						sniper_no.SetActive(true);
				}else{
					if(sniper_no.activeSelf)
						sniper_no.SetActive(false);
				}
			}else{
				// If the plane has no sniper, the bar is zeroed and the "no" marker stays on.
				// Missile and shotgun follow the same pattern.
				if(sniper_bar.transform.localScale.x!=0){
					Vector3 sniper_scale = sniper_bar.transform.localScale;
					sniper_scale.x = 0;
					sniper_bar.transform.localScale = sniper_scale;
				}
				
				if(!sniper_no.activeSelf)
					sniper_no.SetActive(true);
			}
			
			if(cam_sys.plane_sys.missile_con){
				float missile = (cam_sys.plane_sys.missile_con.missile_reload_max-cam_sys.plane_sys.missile_con.missile_reload)/cam_sys.plane_sys.missile_con.missile_reload_max;
				Vector3 missile_scale = missile_bar.transform.localScale;
				missile_scale.x = missile;
				missile_bar.transform.localScale = missile_scale;
				
				if(cam_sys.plane_sys.missile_con.missile_reload > 0.0f){
					if(!missile_no.activeSelf)
						missile_no.SetActive(true);
				}else{
					if(missile_no.activeSelf)
						missile_no.SetActive(false);
				}
			}else{
				if(missile_bar.transform.localScale.x!=0){
					Vector3 missile_scale = missile_bar.transform.localScale;
					missile_scale.x = 0;
					missile_bar.transform.localScale = missile_scale;
				}
				
				if(!missile_no.activeSelf)
					missile_no.SetActive(true);
			}
			
			if(cam_sys.plane_sys.shootgun_sys){
				float shootgun = (cam_sys.plane_sys.shootgun_sys.shootgun_reload_max-cam_sys.plane_sys.shootgun_sys.shootgun_reload)/cam_sys.plane_sys.shootgun_sys.shootgun_reload_max;
				Vector3 shootgun_scale = shootgun_bar.transform.localScale;
				shootgun_scale.x = shootgun;
				shootgun_bar.transform.localScale = shootgun_scale;
				
				if(cam_sys.plane_sys.shootgun_sys.shootgun_reload > 0.0f){
					if(!shootgun_no.activeSelf)
						shootgun_no.SetActive(true);
				}else{
					if(shootgun_no.activeSelf)
						shootgun_no.SetActive(false);
				}
			}else{
				if(shootgun_bar.transform.localScale.x!=0){
					Vector3 shootgun_scale = shootgun_bar.transform.localScale;
					shootgun_scale.x = 0;
					shootgun_bar.transform.localScale = shootgun_scale;
				}
				
				if(!shootgun_no.activeSelf)
					shootgun_no.SetActive(true);
			}
			
			if(cam_sys.plane_sys.plane_out_enegy){
				if(!energy_no.activeSelf)
					energy_no.SetActive(true);
			}else{
				if(energy_no.activeSelf)
					energy_no.SetActive(false);
			}
		}
	}//update

	/// <summary>
	/// Leaves for the main menu through the loading scene, which reads loading.levelname.
	/// </summary>
	public void ui_quit(){
		ad_off();
		loading.levelname = "mainbar";
		Application.LoadLevel("loading");
	}
	
	//ad
	public void checkad(){
		if(!loading.showad){
			System.TimeSpan TimeDiff;
			// If the clock is more than one second past this fixed moment, ads are switched on and
			// the "ad" pref is saved as 1.
			TimeDiff = System.DateTime.Now-System.DateTime.Parse("5/30/2014 1:00:00 AM", System.Globalization.CultureInfo.InvariantCulture);
			if(TimeDiff.TotalSeconds>1){
				loading.showad = true;
				PlayerPrefs.SetInt("ad",1);
			}
		}
		
		// showad always ends up mirroring the saved "ad" pref, so once ads are on they stay on in
		// later sessions.
		if(PlayerPrefs.GetInt("ad")==1)
			loading.showad = true;
		else
			loading.showad = false;
	}
	
	public void ad_show(){
		if(PlayerPrefs.GetInt("NoAds")==0 && Screen.width>1200){
		}
	}
	
	public void ad_off(){
		Prime31.AdMobAndroid.destroyBanner();
	}
	
	/// <summary>
	/// Refreshes the banner only while ads are on and the NoAds pref is 0.
	/// </summary>
	public void ad_new(){
		if(loading.showad){
			if(PlayerPrefs.GetInt("NoAds")==0){
				Prime31.AdMobAndroid.refreshAd();
			}
		}
	}
	
	//internal
	public void ad_setup(){
		Prime31.AdMobAndroid.requestInterstitial("YOUR_ADMOB_INTERSTITIAL_UNIT_ID");
	}
	
	public void show_ad_inter(){
		if(PlayerPrefs.GetInt("NoAds")==0){
			// Shows the interstitial only if one has finished loading. Otherwise it does nothing.
			if(Prime31.AdMobAndroid.isInterstitialReady()){
				Prime31.AdMobAndroid.displayInterstitial();
			}
		}
	}

	public void Main (){
			// Calls ad_new every 40 s, with the first call after 40 s.
			InvokeRepeating("ad_new",40.0f,40.0f);
	}
}

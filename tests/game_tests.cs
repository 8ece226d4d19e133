// The game's jobs, run through the example's scenes and buttons.
using UnityEngine;
using Xunit;
using static play;

/// <summary>
/// run takes host commands joined by ';', and the other helpers come from play through the static
/// import.
/// </summary>
public class game_tests{
	[Fact]
	public void launch_shows_help_the_first_time_and_the_menu_after (){
		fresh("logo");
		// 1.9 s keeps the logo scene and 0.2 s more passes its two seconds.
		run("wait 1.9");
		Assert.Equal("logo",Engine.scene);
		run("wait 0.2");
		Assert.Equal("help",Engine.scene);
		// Starting again without fresh keeps what the first launch saved, so this time the menu
		// follows the logo.
		host.start("logo");
		run("wait 2.1");
		Assert.Equal("mainbar",Engine.scene);
	}
	
	[Fact]
	public void loading_restores_the_volume_and_opens_the_level_after_two_seconds (){
		fresh("loading");
		loading.levelname = "test3";
		// The silenced volume is back to 1 before 1.9 s, while the scene has not yet changed.
		AudioListener.volume = 0;
		run("wait 1.9");
		Assert.Equal(1f,AudioListener.volume);
		Assert.Equal("loading",Engine.scene);
		run("wait 0.2");
		Assert.Equal("test3",Engine.scene);
	}
	
	[Fact]
	public void menu_opens_on_the_start_panel_then_on_the_menus_after_a_battle (){
		fresh("logo");
		PlayerPrefs.SetInt("money",100);
		PlayerPrefs.SetInt("rating",1);
		PlayerPrefs.SetInt("plane_id",1);
		PlayerPrefs.SetInt("mission",2);
		Adunion4Unity.Instance.ShowVideoIcon();
		host.start("mainbar");
		// The touch falls in the video icon's corner square, yet on the start panel no video
		// plays.
		run("wait 0.5;touch 1200 100");
		Assert.True(shown("startbar"));
		Assert.False(shown("mainbar") || shown("playerbar"));
		Assert.Equal("5100",text("money_uilabel"));
		Assert.Equal("P-2",text("plane_name_uilabel"));
		Assert.Equal("MISSION 3",text("mission_uilabel"));
		Assert.False(shown("ad2") || shown("ad3") || shown("ad3 (1)") || shown("ad3 (2)"));
		Assert.Contains("+++ CloseBanner",log);
		Assert.Contains("full-screen ad 16",log);
		Assert.DoesNotContain("played to its end",log);
		
		// Coming back from a battle, the plane index in loading (2, so P-3) is shown instead of
		// the saved plane_id of 1, and the saved rating of 1 becomes 2.
		loading.gamestart = true;
		loading.plane_id = 2;
		host.start("mainbar");
		run("wait 0.1");
		Assert.True(shown("mainbar") && shown("playerbar"));
		Assert.False(shown("startbar"));
		Assert.Equal("P-3",text("plane_name_uilabel"));
		Assert.Equal("5100",text("money_uilabel"));
		Assert.Equal(2,pref("rating"));
	}
	
	[Fact]
	public void rating_answer_is_saved_and_hides_the_bar (){
		fresh("mainbar");
		run("wait 0.1;click rating_yes");
		Assert.Equal(1,pref("rating"));
		Assert.False(shown("rating_bar"));
		run("click rating_no");
		Assert.Equal(2,pref("rating"));
	}
	
	[Fact]
	public void hangar_shows_each_plane_owned_for_sale_or_locked_within_the_shop (){
		fresh("mainbar");
		// pre_button on the first plane stays at P-1, and the hangar holds a single clone at a
		// time.
		run("wait 0.1;click pre_button;wait 0.1");
		Assert.Equal("P-1",text("plane_name_uilabel"));
		// "10 * 2" is plane 0's gun damage of 10 times its 2 guns, as host.planes builds them.
		Assert.Equal("10 * 2",text("machinegun_uilabel"));
		Assert.Equal("0",text("missile_uilabel"));
		Assert.True(shown("missile_no") && shown("button_mission"));
		Assert.False(shown("plane_buy") || shown("plane_lock"));
		Assert.Single(Engine.objects.FindAll(o => o.name.EndsWith("(Clone)")));
		
		run("click next_button");
		// For plane 1, missiles read 50*2 and armour reads 150, which is 100 + 50.
		Assert.Equal("50*2",text("missile_uilabel"));
		Assert.Equal("150",text("armor_uilabel"));
		Assert.Equal("8000",text("plane_price_uilabel"));
		Assert.True(shown("plane_buy"));
		Assert.False(shown("missile_no") || shown("button_mission") || shown("plane_lock"));
		
		// Three more clicks from P-2 stop at P-4, the last plane; it shows locked, while P-2, next
		// after the owned plane, showed for sale.
		run("click next_button;click next_button;click next_button");
		Assert.Equal("P-4",text("plane_name_uilabel"));
		Assert.Equal("120",text("sniper_uilabel"));
		Assert.True(shown("plane_lock"));
		Assert.False(shown("plane_buy") || shown("button_mission"));
	}
	
	[Fact]
	public void buying_takes_the_price_of_the_next_plane_or_plays_the_no_sound (){
		fresh("mainbar");
		PlayerPrefs.SetInt("money",10000);
		run("wait 0.1;click next_button;click plane_buy");
		// 10000 - 8000 leaves 2000, and the bought plane becomes plane_id 1.
		Assert.Equal(2000,pref("money"));
		Assert.Equal(1,pref("plane_id"));
		Assert.Equal("2000",text("money_uilabel"));
		Assert.True(shown("button_mission"));
		Assert.Contains("[sound] buy_sound",log);
		
		// P-3 costs 20000, more than the 2000 left, so money and plane stay as they were.
		run("click next_button;click plane_buy");
		Assert.Equal(2000,pref("money"));
		Assert.Equal(1,pref("plane_id"));
		Assert.Contains("[sound] no_sound",log);
	}
	
	[Fact]
	public void mission_button_flies_the_chosen_plane_to_the_battle (){
		fresh("mainbar");
		PlayerPrefs.SetInt("mission",7);
		PlayerPrefs.SetInt("ace",2);
		run("wait 0.1;click next_button");
		// Labels show the saved counts plus one: mission 7 reads MISSION 8 and ace 2 reads ACE
		// FIGHT 3.
		Assert.Equal("MISSION 8",text("mission_uilabel"));
		Assert.Equal("ACE FIGHT 3",text("ace_uilabel"));
		// 2.3 s covers loading's two seconds; mission 7 is flown on the "test" map.
		run("click mission_button;wait 2.3");
		Assert.Equal("test",Engine.scene);
		Assert.True(loading.gamestart);
		Assert.False(loading.acefight);
		Assert.Equal(1,loading.plane_id);
	}
	
	[Theory]
	[InlineData(7,2,true)]
	[InlineData(7,3,false)]
	[InlineData(60,17,false)]
	public void ace_fight_is_offered_while_the_rank_trails_the_mission (int mission, int ace, bool offered){
		fresh("mainbar");
		PlayerPrefs.SetInt("mission",mission);
		PlayerPrefs.SetInt("ace",ace);
		run("wait 0.1;click next_button;click ace_button");
		Assert.Equal(offered,loading.acefight);
		// After the back button, the player panel shows only when the ace fight was taken.
		run("wait 2.3;click back_button;wait 2.3");
		Assert.Equal(offered,shown("playerbar"));
		Assert.Equal("P-2",text("plane_name_uilabel"));
	}
	
	[Fact]
	public void menu_opens_help_and_quit_asks_with_the_exit_dialog_and_ad_13 (){
		fresh("mainbar");
		run("wait 0.5;click quit_button");
		Assert.Contains("exit dialog: Are you sure exit game?",log);
		// Ad 13 follows 0.4 s after the quit click.
		run("wait 0.4");
		Assert.Contains("full-screen ad 13",log);
		run("click help_button;wait 2.3");
		Assert.Equal("help",Engine.scene);
		Assert.True(get<ingame_ui>("ingame_ui").help);
	}
	
	[Fact]
	public void a_button_sends_its_value_and_one_without_a_receiver_does_nothing (){
		fresh("mainbar");
		run("wait 0.1");
		// A hand-built button passes its value of 300 to the menu, while "lost" targets an object
		// with no ui_com_iap, and money must come to 300 only.
		ui_message coins = new GameObject("coins").AddComponent<ui_message>();
		coins.target = GameObject.Find("mainbar_ui");
		coins.func = "ui_com_iap";
		coins.values = 300;
		ui_message lost = new GameObject("lost").AddComponent<ui_message>();
		lost.target = new GameObject("nobody");
		lost.func = "ui_com_iap";
		run("click coins;click lost");
		Assert.Equal(300,pref("money"));
	}
	
	[Fact]
	public void battle_starts_with_ads_the_player_the_camera_and_the_first_wave (){
		fresh("test");
		PlayerPrefs.SetInt("mission",10);
		loading.plane_id = 1;
		// Enemies come 1 s apart, so 1.1 s holds both of the first wave of mission 10; the
		// interstitial is requested by 4.1 s, and the banner refreshes only after 40.1 s in all.
		run("wait 1.1");
		ingame_ui g = get<ingame_ui>("ingame_ui");
		GameObject player = GameObject.Find("player");
		Assert.True(loading.showad);
		Assert.Equal(1,pref("ad"));
		Assert.Equal(2,count("enemy"));
		Assert.Same(g.grounp0,player.transform.parent);
		Assert.Same(player.GetComponent("plane_sys"),g.cam_sys.plane_sys);
		Assert.Same(player,g.cam_sys.player);
		Assert.True(g.cam_sys.plane_sys.missile_con);
		run("wait 3");
		Assert.Contains("[admob] interstitial requested",log);
		Assert.DoesNotContain("banner refreshed",log);
		run("wait 36");
		Assert.Contains("[admob] banner refreshed",log);
	}
	
	[Theory]
	[InlineData(9,false,6,2)]
	[InlineData(10,false,5,2)]
	[InlineData(10,true,1,1)]
	public void enemy_count_grows_with_the_mission_and_an_ace_is_alone (int mission, bool ace, int total, int first){
		// Mission 9 gives 6 enemies and mission 10 gives 5, each with 2 first, while an ace fight
		// has a single enemy.
		ingame_ui g = battle(mission,ace);
		run("wait 3");
		Assert.Equal(total,g.total_enemy);
		Assert.Equal(first,count("enemy"));
	}
	
	[Fact]
	public void last_wave_comes_when_the_first_wave_is_down (){
		battle(10);
		// 1000 exceeds every plane's hp (at most 250), so one hit kills; the dead enemy stays
		// findable until the frame ends, hence the wait before the next hit.
		run("wait 1.1;hit enemy 1000;wait 0.1");
		Assert.Equal(1,count("enemy"));
		run("hit enemy 1000;wait 3");
		Assert.Equal(3,count("enemy"));
	}
	
	[Fact]
	public void battle_hud_shows_kills_bars_and_blocked_weapons (){
		ingame_ui g = battle(0);
		plane_sys s = g.cam_sys.plane_sys;
		s.machinegun_sys.machinegun_overheat_count = 4;
		s.machinegun_sys.machinegun_overheat = true;
		s.plane_enegy = 25;
		s.plane_out_enegy = true;
		ingame_ui.enemy_killed = 1;
		run("wait 0.1");
		Assert.Equal("1 / 2",text("mission_uilabel"));
		// The machine gun reads 0.6 with a count of 4 out of a maximum of 10, and energy reads
		// 0.75 with 25 of 100; plane 0 lacks the other three weapons, so they show blocked and
		// empty.
		Assert.Equal(0.6f,bar("machinegun_bar"),3);
		Assert.Equal(0.75f,bar("energy_bar"),3);
		Assert.True(shown("machinegun_no") && shown("energy_no"));
		Assert.True(shown("missile_no") && shown("shootgun_no") && shown("sniper_no"));
		Assert.Equal(0f,bar("missile_bar") + bar("shootgun_bar") + bar("sniper_bar"));
	}
	
	[Fact]
	public void battle_hud_bars_follow_the_reloads_of_the_weapons_a_plane_has (){
		fresh("test");
		loading.plane_id = 3;
		run("wait 0.1");
		plane_sys s = get<ingame_ui>("ingame_ui").cam_sys.plane_sys;
		// Plane 3 has every weapon: sniper reload 1 of 4 reads 0.75, and a shotgun reload of 0
		// reads full.
		s.sniper_sys.sniper_reload = 1;
		s.shootgun_sys.shootgun_reload = 0;
		run("wait 0.1");
		Assert.Equal(0.75f,bar("sniper_bar"),3);
		Assert.Equal(1f,bar("shootgun_bar"));
		Assert.True(shown("sniper_no"));
		Assert.False(shown("shootgun_no") || shown("missile_no") || shown("machinegun_no"));
	}
	
	[Fact]
	public void battle_won_pauses_for_ad_12_then_shows_the_score_and_pays (){
		battle(0);
		// Two kills win mission 0, and 4.3 s later the game is paused with ad 12.
		run("wait 1.1;hit enemy 1000;wait 0.1;hit enemy 1000;wait 4.3");
		Assert.Equal(0f,Time.timeScale);
		Assert.Contains("full-screen ad 12",log);
		// (100, 600) lies outside the video icon's square, so no double reward is paid: mission 0
		// becomes 1 and 2000 is paid once.
		run("touch 100 600;wait 2");
		Assert.DoesNotContain("played to its end",log);
		Assert.Equal(1,pref("mission"));
		Assert.Equal(2000,pref("money"));
		Assert.Equal("2 / 2",text("killed_uilabel"));
		Assert.Equal("2000",text("reward_uilabel"));
		Assert.Contains("[sound] win_sound",log);
	}
	
	[Fact]
	public void battle_lost_when_the_player_falls_pays_nothing (){
		battle(3);
		// plane_info sets player_dead when the player's hp runs out.
		run("hit player 1000");
		finish();
		Assert.Equal(3,pref("mission"));
		Assert.Equal(0,pref("money"));
		Assert.False(shown("reward_uilabel"));
		Assert.Contains("full-screen ad 12",log);
		Assert.Contains("[sound] lose_sound",log);
	}
	
	[Theory]
	[InlineData(13,true,14,10500)]
	[InlineData(14,true,14,10500)]
	[InlineData(2,false,1,0)]
	[InlineData(1,false,1,0)]
	public void ace_rank_rises_to_14_and_falls_to_1 (int rank, bool win, int after, int paid){
		// A win from rank 13 or 14 leaves 14 and pays 10500; a loss from 2 or 1 leaves 1 and pays
		// nothing.
		battle(0,true);
		PlayerPrefs.SetInt("ace",rank);
		ingame_ui.enemy_killed = win ? 1 : 0;
		ingame_ui.player_dead = !win;
		finish();
		Assert.Equal(after,pref("ace"));
		Assert.Equal(paid,pref("money"));
		Assert.Equal(paid,Adunion4Unity.Instance.battleReward);
	}
	
	[Theory]
	[InlineData("20000",20000)]
	[InlineData("2000",2000)]
	public void mission_pays_20000_only_when_the_reward_reads_so (string reward, int paid){
		// Only the reward text changes between the cases, and the payout follows it.
		battle(1).reward_uilabel.text = reward;
		ingame_ui.enemy_killed = 2;
		finish();
		Assert.Equal(paid,pref("money"));
		Assert.Equal(paid,Adunion4Unity.Instance.battleReward);
	}
	
	[Theory]
	[InlineData(4,"test2",1)]
	[InlineData(39,"test1",0)]
	[InlineData(5,"test",0)]
	public void reaching_a_threshold_mission_changes_the_map (int mission, string scene, int level){
		// Passing mission 4 moves to test2 at level 1, passing 39 moves to test1 at level 0, and
		// mission 5 stays on test.
		battle(mission);
		ingame_ui.enemy_killed = 20;
		finish();
		run("wait 2.3");
		Assert.Equal(scene,Engine.scene);
		Assert.Equal(level,pref("level"));
	}
	
	[Fact]
	public void back_button_leaves_the_battle_for_the_menu (){
		battle(0);
		run("click back_button;wait 2.3");
		Assert.Contains("[admob] banner destroyed",log);
		Assert.Equal("mainbar",Engine.scene);
	}
	
	[Theory]
	[InlineData(0,true)]
	[InlineData(1,false)]
	public void interstitial_and_banner_show_unless_ads_were_bought (int noads, bool shows){
		battle(0);
		PlayerPrefs.SetInt("NoAds",noads);
		// The 38 s run reaches past the banner's refresh at about 40 s of battle.
		run("wait 2.1;click interstitial_button;wait 38");
		Assert.Contains("[admob] interstitial requested",log);
		Assert.Equal(shows,log.Contains("[admob] interstitial shown"));
		Assert.Equal(shows,log.Contains("[admob] banner refreshed"));
	}
	
	[Fact]
	public void a_purchase_completion_credits_its_coins_on_the_menu (){
		fresh("mainbar");
		run("wait 0.1");
		mainbar_ui menu = get<mainbar_ui>("mainbar_ui");
		// The callback parses the coin text, so the completed "1,2,30000" credits 30000 to an
		// empty purse.
		AdPayCallback.Instance.SetCallback(coins => menu.ui_com_iap(int.Parse(coins)));
		com.unity3d.player.UnityPlayer.UnitySendMessage("PayCallback","handleResult","1,2,30000");
		Assert.Equal("30000",text("money_uilabel"));
	}
}

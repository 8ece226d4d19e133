// The host plays the engine's part: it builds in code each scene that the scripts load (the engine would load
// them from the project's scene files), and runs the game on the commands of README.md.
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Scene names reach build through Engine.build, which start sets before its first load; every
/// later load, including the one Application.LoadLevel queues for the end of a frame, calls build
/// again on that hook.
/// </summary>
public static class host{
	public static void start (string scene){
		// This must come before Engine.load, which calls Engine.build at once to fill the scene it
		// has just cleared.
		Engine.build = build;
		Engine.load(scene);
	}
	
	public static void command (string line){
		string[] words = line.Trim().Split(' ');
		// Example: "hit enemy 1000" gives rest "enemy 1000", and LastIndexOf puts at on 5, so the
		// name is "enemy" and the damage is the text after index 6; for "click rating_yes" at is
		// the whole rest, so the name is all of it.
		string rest = line.Trim().Substring(words[0].Length).Trim();
		// A name may hold spaces: it is the rest of the line, or for hit all but the damage.
		int at = words[0]=="hit" ? rest.LastIndexOf(' ') : rest.Length;
		// With no space in a hit, at is -1 and Math.Max makes it 0, so the name is empty; when
		// nothing is found, the hit falls through to the usage line below. Find sees only active
		// objects.
		GameObject target = words[0]=="click" || words[0]=="hit" ? GameObject.Find(rest.Substring(0,Math.Max(at,0))) : null;
		// A click acts only on an object that carries a ui_message; a hit is sent as a float to
		// every component of the target with a hit method, such as plane_info.
		if(words[0]=="wait")
			Engine.run(number(rest));
		else if(words[0]=="touch")
			Engine.touch(number(words[1]),number(words[2]));
		else if(words[0]=="look")
			look();
		else if(words[0]=="click" && target && target.GetComponent("ui_message"))
			target.SendMessage("OnClick",null,SendMessageOptions.DontRequireReceiver);
		else if(words[0]=="hit" && target)
			target.SendMessage("hit",number(rest.Substring(at+1)),SendMessageOptions.DontRequireReceiver);
		else
			Console.WriteLine("? " + line + " (commands: wait S, click NAME, touch X Y, hit NAME DAMAGE, look)");
	}
	
	/// <summary>
	/// The invariant culture reads "2.1" with a dot whatever the machine's locale; text that is not
	/// a number throws.
	/// </summary>
	static float number (string text){
		return float.Parse(text,CultureInfo.InvariantCulture);
	}
	
	/// <summary>
	/// Only objects whose own active flag is set are listed, and a label's text is printed after
	/// the name.
	/// </summary>
	static void look (){
		Console.WriteLine("scene " + Engine.scene);
		foreach(GameObject o in Engine.objects.FindAll(o => o.activeSelf)){
			UILabel label = (UILabel)o.GetComponent("UILabel");
			Console.WriteLine("  " + o.name + (label ? ": " + label.text : ""));
		}
	}
	
	/// <summary>
	/// An inactive object's components do not wake (Awake, OnEnable, Main) until SetActive(true),
	/// so prefabs built inactive stay idle.
	/// </summary>
	static GameObject obj (string name, GameObject parent = null, bool active = true){
		GameObject o = new GameObject(name);
		o.transform.parent = parent ? parent.transform : null;
		o.SetActive(active);
		return o;
	}
	
	static UILabel label (string name, GameObject parent = null, bool active = true){
		return obj(name,parent,active).AddComponent<UILabel>();
	}
	
	/// <summary>
	/// The object is returned so that a caller can build, wire and store a button in one
	/// expression.
	/// </summary>
	static GameObject button (GameObject o, GameObject target, string func){
		ui_message message = o.AddComponent<ui_message>();
		message.target = target;
		message.func = func;
		return o;
	}
	
	static AudioClip clip (string name){
		return new AudioClip{name = name};
	}
	
	/// <summary>
	/// Any name other than the three menus builds a battle, so "test", "test1", "test2" and "help"
	/// share one layout; only "help" sets the help flag.
	/// </summary>
	static void build (string scene){
		if(scene=="logo")
			obj("logo").AddComponent<logo>();
		else if(scene=="loading")
			obj("loading").AddComponent<loading>();
		else if(scene=="mainbar")
			mainbar();
		else
			battle(scene=="help");
	}
	
	// The prefabs of the planes, in shop order; the art is a blank placeholder.
	static BORN_ENEMY planes (){
		// Each prefab is built inactive, so its plane_info.Awake only copies max_hp into hp on the
		// clone that BORN_ENEMY.born activates.
		BORN_ENEMY born = obj("born_enemy").AddComponent<BORN_ENEMY>();
		born.enemy_all = new GameObject[4];
		for(int i=0;i<4;i++){
			// Example, i = 1: gun damage 12 with 2 guns, missiles 50 × 2, speed 120, hp 150; i =
			// 3: 4 guns, missiles 150 × 6, shotgun 90, sniper 120, hp 250.
			GameObject p = born.enemy_all[i] = obj("plane" + i,null,false);
			plane_sys s = p.AddComponent<plane_sys>();
			s.machinegun_sys = p.AddComponent<machinegun_sys>();
			s.machinegun_sys.machinegun_damage = 10 + 2*i;
			s.machinegun_sys.weapon_fire = new Vector3[i<2 ? 2 : 4];
			s.machinegun_sys.machinegun_overheat_max = 10;
			// Weapons pile up by index: plane 0 has only the machine gun, 1 adds missiles, 2 adds
			// the shotgun and 3 adds the sniper.
			if(i>0){
				s.missile_con = p.AddComponent<missile_con>();
				s.missile_con.missile_reload_max = 5;
				s.missile_damage = 50*i;
				s.missile_count = 2*i;
			}
			if(i>1){
				s.shootgun_sys = p.AddComponent<shootgun_sys>();
				s.shootgun_sys.shootgun_damage = 30*i;
				s.shootgun_sys.shootgun_reload_max = 3;
			}
			if(i>2){
				s.sniper_sys = p.AddComponent<sniper_sys>();
				s.sniper_sys.sniper_damage = 120;
				s.sniper_sys.sniper_reload_max = 4;
			}
			s.plane_speed = 100 + 20*i;
			s.plane_enegy_max = 100;
			p.AddComponent<plane_info>().max_hp = 100 + 50*i;
			p.AddComponent<ai_sys>();
		}
		return born;
	}
	
	static void mainbar (){
		// Every button targets this object and names a method of the mainbar_ui that is added
		// below.
		GameObject menu = new GameObject("mainbar_ui");
		// Index i calls ui_ad0(i+1), so "ad3 (1)" calls ui_ad01 and "ad3 (2)" calls ui_ad04.
		string[] ads = {"ad3 (1)","ad2","ad3","ad3 (2)"};
		for(int i=0;i<4;i++)
			button(obj(ads[i]),menu,"ui_ad0" + (i+1));
		button(obj("more_game"),menu,"ui_more_game");
		button(obj("rating_yes"),menu,"ui_go_rating");
		button(obj("rating_no"),menu,"ui_no_rating");
		button(obj("next_button"),menu,"ui_next");
		button(obj("pre_button"),menu,"ui_pre");
		button(obj("quit_button"),menu,"ui_quit");
		button(obj("help_button"),menu,"ui_help");
		// AddComponent wakes mainbar_ui at once, before the fields below are set; they are all in
		// place by its Start on the first frame.
		mainbar_ui m = menu.AddComponent<mainbar_ui>();
		m.mainbar = obj("mainbar");
		m.playerbar = obj("playerbar");
		m.startbar = obj("startbar");
		m.rating_bar = obj("rating_bar");
		m.ace_button = button(obj("ace_button"),menu,"ui_go_ace");
		m.mission_button = button(obj("mission_button"),menu,"ui_go_mission");
		m.plane_buy = button(obj("plane_buy"),menu,"ui_buy");
		m.button_mission = button(obj("button_mission"),menu,"ui_go_mission");
		m.ace_uilabel = label("ace_uilabel");
		m.mission_uilabel = label("mission_uilabel");
		m.money_uilabel = label("money_uilabel");
		m.no_sound = clip("no_sound");
		m.buy_sound = clip("buy_sound");
		m.plane_name_all = new string[]{"P-1","P-2","P-3","P-4"};
		// Prices line up with the prefab index of planes(); plane 0 costs nothing.
		m.plane_price_all = new int[]{0,8000,20000,50000};
		m.plane_name_uilabel = label("plane_name_uilabel");
		m.plane_price_uilabel = label("plane_price_uilabel");
		m.plane_lock = obj("plane_lock");
		m.missile_no = obj("missile_no");
		m.shootgun_no = obj("shootgun_no");
		m.sniper_no = obj("sniper_no");
		m.missile_uilabel = label("missile_uilabel");
		m.machinrgun_uilabel = label("machinegun_uilabel");
		m.shootgun_uilabel = label("shootgun_uilabel");
		m.sniper_uilabel = label("sniper_uilabel");
		m.armor_uilabel = label("armor_uilabel");
		m.speed_uilabel = label("speed_uilabel");
		m.energy_uilabel = label("energy_uilabel");
		m.born_enemy = planes();
	}
	
	// The battle scene of every map; the help scene is the same with help set.
	static void battle (bool help){
		// Both buttons call ingame_ui through this object, as the menu buttons do through
		// mainbar_ui_.
		GameObject game = new GameObject("ingame_ui");
		button(obj("back_button"),game,"ui_quit");
		button(obj("interstitial_button"),game,"show_ad_inter");
		ingame_ui g = game.AddComponent<ingame_ui>();
		g.help = help;
		g.music = obj("music");
		g.ui_sound = clip("ui_sound");
		g.win_sound = clip("win_sound");
		g.lose_sound = clip("lose_sound");
		g.finalbar = obj("finalbar");
		// The final bar's children are built inactive and the state bar's children active, so the
		// score panel starts hidden and the weapon bars start shown.
		g.mission_com_uilabel = label("mission_com_uilabel",g.finalbar,false);
		g.killed = obj("killed",g.finalbar,false);
		g.killed_uilabel = label("killed_uilabel",g.killed,false);
		g.reward = obj("reward",g.finalbar,false);
		g.coin = obj("coin",g.reward,false);
		g.reward_uilabel = label("reward_uilabel",g.reward,false);
		// The tests read the payout from this text: the preset 2000 pays 2000, and 20000 would pay
		// 20000.
		g.reward_uilabel.text = "2000";
		g.statebar = obj("statebar");
		g.missile_bar = obj("missile_bar",g.statebar);
		g.machinegun_bar = obj("machinegun_bar",g.statebar);
		g.shootgun_bar = obj("shootgun_bar",g.statebar);
		g.sniper_bar = obj("sniper_bar",g.statebar);
		g.energy_bar = obj("energy_bar",g.statebar);
		g.mission_uilabel = label("mission_uilabel",g.statebar);
		g.missile_no = obj("missile_no");
		g.machinegun_no = obj("machinegun_no");
		g.shootgun_no = obj("shootgun_no");
		g.sniper_no = obj("sniper_no");
		g.energy_no = obj("energy_no");
		g.cam_sys = obj("camera").AddComponent<cam_sys>();
		g.grounp0 = obj("grounp0").transform;
		g.born_enemy = planes();
	}
}

/*
 * Drives the main menu. Start picks the start screen or the menu, depending on whether a battle
 * was already launched this session. It then refreshes the plane preview and the mission and ace
 * buttons. Browsing planes rebuilds the preview through born_enemy and sets the buy, lock and play
 * controls from the highest owned plane index stored in the "plane_id" pref. The start buttons put
 * the choices into loading's static fields and open the loading scene.
 */
using UnityEngine;

[System.Serializable]
public class mainbar_ui : MonoBehaviour{
	 
    public GameObject mainbar;
    public GameObject playerbar;
    public GameObject startbar;
    public GameObject rating_bar;
	public GameObject ace_button;
	public UILabel ace_uilabel;
	public GameObject mission_button;
	public UILabel mission_uilabel;
	public UILabel money_uilabel;
	public AudioClip no_sound;
	public AudioClip buy_sound;

	//plane
	public string[] plane_name_all; 
	public UILabel plane_name_uilabel;
	public UILabel plane_price_uilabel;
	public GameObject plane_buy;
	/// <summary>
	/// Indexed by plane_id, like plane_name_all, so it needs at least as many entries as
	/// born_enemy.enemy_all.
	/// </summary>
	public int[] plane_price_all; 
	public GameObject plane_lock;
	public GameObject button_mission;
	public GameObject missile_no;
	public GameObject shootgun_no;
	public GameObject sniper_no;
	

	public UILabel missile_uilabel;
	public UILabel machinrgun_uilabel;
	public UILabel shootgun_uilabel;
	public UILabel sniper_uilabel;
	public UILabel armor_uilabel;
	public UILabel speed_uilabel;
	public UILabel energy_uilabel;

	public  BORN_ENEMY born_enemy;
	public int plane_id;
	public plane_sys plane_sys;

	public void Start (){
		// gamestart is set when a battle is launched, so a return from battle skips the start
		// screen and keeps the plane last flown.
		if(loading.gamestart){
			mainbar.SetActive(true);
		    playerbar.SetActive(true);
		    startbar.SetActive(false);
		    plane_id = loading.plane_id;
		}else{
			plane_id = PlayerPrefs.GetInt("plane_id");
    		mainbar.SetActive(false);
    		playerbar.SetActive(false);
    		startbar.SetActive(true);
		}

		// A rating pref of 1, set by ui_go_rating, pays 5000 once on the next Start and then moves
		// to 2 so it is not paid again.
		if(PlayerPrefs.GetInt("rating")==1){
			PlayerPrefs.SetInt("money",PlayerPrefs.GetInt("money")+5000);
			PlayerPrefs.SetInt("rating",2);
		}
		
		money_uilabel.text = PlayerPrefs.GetInt("money").ToString();
		
		refresh_plane();
		refresh_mission();
	}
	
	public void Update (){
		
	}
	
	public void ui_ad01 ()
	{
		
	}
	
	public void ui_ad02 ()
	{
		
	}
	
	public void ui_ad03 ()
	{
		
	}
	
	public void ui_ad04 ()
	{
		
	}
	
	public void ui_more_game ()
	{
		
	}

	public void ui_go_rating (){
		PlayerPrefs.SetInt("rating",1);
		rating_bar.SetActive(false);
	}
	
	public void ui_no_rating (){
		PlayerPrefs.SetInt("rating",2);
		rating_bar.SetActive(false);
	}
	
	//ace
	public void ui_go_ace (){
		loading.gamestart = true;
		loading.plane_id = plane_id;
		loading.acefight = true;
		loading.levelname = "test";
		Application.LoadLevel("loading");
	}
	
	public void ui_go_mission (){
		Debug.Log("+++ ui_go_mission() : Void");
		loading.gamestart = true;
		loading.acefight = false;
		loading.plane_id = plane_id;
		loading.levelname = "test";
		Application.LoadLevel("loading");
	}

	public void refresh_mission (){
		// Integer Range excludes its maximum, so x falls in -340..339 and y in -180..39.
		mission_button.transform.localPosition = new Vector3(Random.Range(-340,340),Random.Range(-180,40),0);
		
		mission_uilabel.text = "MISSION " + (PlayerPrefs.GetInt("mission")+1).ToString();
				
		// The ace fight appears when mission/3.1 exceeds the ace level and the ace level is below
		// 17. Mission 7 with ace 2 gives 2.26 > 2, so the button shows.
		if(PlayerPrefs.GetInt("mission")/3.1f>PlayerPrefs.GetInt("ace") && PlayerPrefs.GetInt("ace")<17)
			ace_button.SetActive(true);
		else
			ace_button.SetActive(false);

		// Mirrors the mission button through the centre and drops it 140 lower.
		ace_button.transform.localPosition = new Vector3(-mission_button.transform.localPosition.x,-mission_button.transform.localPosition.y-140,0);
		
		ace_uilabel.text = "ACE FIGHT " + (PlayerPrefs.GetInt("ace")+1).ToString();
	}

	public void ui_com_iap (int coins){
		PlayerPrefs.SetInt("money",PlayerPrefs.GetInt("money")+coins);
		money_uilabel.text = PlayerPrefs.GetInt("money").ToString();
	}
	
	public void ui_buy (){
		// Planes are bought in order; buying sets the owned index to this plane.
		if(PlayerPrefs.GetInt("money")>=plane_price_all[plane_id]){
			PlayerPrefs.SetInt("money",PlayerPrefs.GetInt("money")-plane_price_all[plane_id]);
			PlayerPrefs.SetInt("plane_id",plane_id);
			money_uilabel.text = PlayerPrefs.GetInt("money").ToString();
			AudioSource.PlayClipAtPoint(buy_sound,Vector3.zero);
			refresh_plane();
		}else{
			AudioSource.PlayClipAtPoint(no_sound,Vector3.zero);
		}
	}
	
	public void refresh_plane ()
	{
		//born plane
		this.plane_sys = this.born_enemy.born_plane(plane_id);
	
		machinrgun_uilabel.text = this.plane_sys.machinegun_sys.machinegun_damage.ToString()+" * "+this.plane_sys.machinegun_sys.weapon_fire.Length.ToString();
		
		if(this.plane_sys.shootgun_sys){
			shootgun_uilabel.text = this.plane_sys.shootgun_sys.shootgun_damage.ToString("f0");
			shootgun_no.SetActive(false);
		}else{
			shootgun_uilabel.text = "0";
			shootgun_no.SetActive(true);
		}
		
		if(this.plane_sys.sniper_sys){
			sniper_uilabel.text = this.plane_sys.sniper_sys.sniper_damage.ToString("f0");
			sniper_no.SetActive(false);
		}else{
			sniper_uilabel.text = "0";
			sniper_no.SetActive(true);
		}
		
		if(this.plane_sys.missile_con){
			missile_uilabel.text = this.plane_sys.missile_damage.ToString("f0") + "*" + this.plane_sys.missile_count.ToString();
			missile_no.SetActive(false);
		}else{
			missile_uilabel.text = "0";
			missile_no.SetActive(true);
		}
		
		plane_name_uilabel.text = plane_name_all[plane_id];
		
		plane_info info = (plane_info)this.plane_sys.gameObject.GetComponent("plane_info");
		
		armor_uilabel.text = info.max_hp.ToString();
		speed_uilabel.text = this.plane_sys.plane_speed.ToString();
		energy_uilabel.text = this.plane_sys.plane_enegy_max.ToString();
		
		// Planes up to the owned index can fly, the next one can be bought at its price, and those
		// further on stay locked. With 2 owned, plane 3 is for sale and plane 4 is locked.
		if(plane_id<=PlayerPrefs.GetInt("plane_id")){
			plane_buy.SetActive(false);
			plane_lock.SetActive(false);
			button_mission.SetActive(true);
		}else if(plane_id == PlayerPrefs.GetInt("plane_id")+1){
			plane_buy.SetActive(true);
			plane_lock.SetActive(false);
			button_mission.SetActive(false);
			plane_price_uilabel.text = plane_price_all[plane_id].ToString();
		}else{
			plane_buy.SetActive(false);
			plane_lock.SetActive(true);
			button_mission.SetActive(false);
		}
	}
	
	public void ui_next (){
		Debug.Log("+++ ui_next() : Void");
		plane_id ++;
		// Clamps at the last plane. ui_pre clamps at 0.
		if(plane_id==born_enemy.enemy_all.Length)
			plane_id = born_enemy.enemy_all.Length-1;
			
		refresh_plane();
	}
	
	public void ui_pre (){
		Debug.Log("+++ mainbar_ui.ui_pre()");
		plane_id --;
		if(plane_id==-1)
			plane_id = 0;
			
		refresh_plane();
	}
	
	public void ui_quit (){
        Adunion4Unity.Instance.ExitGame();
        AdVedioCallBack.Instance.ShowDelayFullScreen("13");
	}
	
	public void ui_help (){
		loading.levelname = "help";
		Application.LoadLevel("loading");
	}
	
	public void Main (){}
	
	public void OnEnable(){
        Debug.Log("+++ mainbar_ui.OnEnable()");
        Adunion4Unity.Instance.HiddenVideoIcon();
        AdVedioCallBack.Instance.CleanButton();
        AdVedioCallBack.Instance.ShowDelayFullScreen("16");
	}
	
	public void Awake (){
        // Closes any banner before the menu shows.
        Adunion4Unity.Instance.CloseBanner();
	}
}

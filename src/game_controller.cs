using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using TMPro;

using DG.Tweening;
using UnityEngine.Analytics;
using System.Collections.Generic;

public class game_controller : MonoBehaviour {


    /// <summary>
    /// The single controller kept across scene loads. A second copy destroys itself in Start.
    /// </summary>
    public static game_controller current;

    [HideInInspector]
	public int old_level;
    [HideInInspector]
	public int maxlevelactive; //lv bosss dc bat
	[HideInInspector]
	public int current_level; //lv bos keo moi bo luon
	[HideInInspector]
	public int char_id;
	[HideInInspector]
	public int num_active_skin;
    [HideInInspector]
    public int cur_skin; //skill bat dc khi danh boss
    [HideInInspector]
    public int levelbonus;
    [HideInInspector]
    public int Ear_coins;
    [HideInInspector]
    public int TotalEarCoin;

    [HideInInspector]
    public int numRate;

	public GameObject Pa_Over;
	public GameObject Pa_main;
	public GameObject Character;
	public GameObject grid_Skin;
	public GameObject grid_char;
	public GameObject grid_enemy_notfull;
	public GameObject grid_enemy_full;
	public GameObject poolEnemy;
	public GameObject btn_upPower;
	public GameObject enemy_menu;
	public GameObject pool_items;
    public GameObject popupskin;
    public GameObject popup;
    public GameObject popupRate;

    public Image[] char_img;

	private int _coins;
	private GameObject grid_enemy;
	private Transform enemy_map;
	public Transform enemy_map_notfull;
	public Transform enemy_map_full;

	[HideInInspector]
	public Sprite[] Skin;
	[HideInInspector]
	public Sprite[] Skin_enemy;
	public int[] arr_enemy;
    public int[] PriceSkin;
	public GameObject[] Enemy_prefabs;
	public GameObject[] item_prefabs;
	[HideInInspector]
	public bool fullactive;
	public Transform Skill;
	public GameObject sale1;
	public GameObject sale2;
	public GameObject CoinsGird;
	public GameObject BG_ingame;
	public GameObject BG_menu;
	public GameObject menuIngame;
    private int per_sale;


    //new character added
    public TextMeshProUGUI CharName;
    public string[] charname;
    //end new character added

    //game configurate
    private int[] price = new int[7] {10000, 50000, 100000, 300000, 900000,2700000, 6500000};
    

    //end game configurate

    //endgame configurate
    public TextMeshProUGUI Title_endgame;
    public GameObject popup_endgame;
    public GameObject btn_x2coin;
    

    //endgame configurate

	 public int coins {
		 get { return _coins; }
		 set {
			 _coins = value;
			 PlayerPrefs.SetInt ("coins", coins);
		 }
	 }

    private GameState gameStatus; //bien game status

    public GameState GameStatus
    {
        get {
            return this.gameStatus;
        }

        set {
            if (this.gameStatus != value)
            {
                this.gameStatus = value;
            }
            
        }//end set;
    }

	// Use this for initialization
	void Start () {
		if (current) {
            DestroyImmediate(this.gameObject);
		}else {
            current = this;
            DontDestroyOnLoad(this.gameObject);
        } //end if

		// A duplicate also reaches init after DestroyImmediate.
		init ();
	}
	
	void init(){

		// fullactive stays set once true, so current_level is not reloaded over the value kept in
		// memory.
		if (!fullactive) {//bien fullactive la dung khi app khoi dong
			current_level = PlayerPrefs.GetInt ("level");    //luu lv chu cai nyaf hien tai
		}
		maxlevelactive = PlayerPrefs.GetInt ("level_max");  //con cai nay luu lv hien tai ma da vuot qua boss
		if (current_level == 0) {
			current_level = 1;
		}//vay hien gio ta nang len lv2 nhung chua bo lv 1, PlayerPrefs.GetInt ("level_max") = 1

		// old_level is one below current_level, and level 1 gives 0.
		old_level = current_level-1;
		GameStatus = GameState.Start;
		// Reaching level 69 switches to the full map and grid for the rest of this run.
		if (maxlevelactive >= 69) {  //thang boss cuoi cung
			fullactive = true;
			enemy_map = enemy_map_full;
			grid_enemy = grid_enemy_full;
		} else {
			enemy_map = enemy_map_notfull;
			grid_enemy = grid_enemy_notfull;
		} //end if

		coins = PlayerPrefs.GetInt("coins");
		// On first launch the saved coin count is replaced with a 500 starting gift.
		if (PlayerPrefs.GetInt ("Lauched") == 0) {  //lauched la luc bat game
			coins = 500;
			PlayerPrefs.SetInt ("Lauched", 1);
		}

        numRate = PlayerPrefs.GetInt("rate");

        char_id = PlayerPrefs.GetInt ("char");
        loadchar(char_id);
		num_active_skin = PlayerPrefs.GetInt("char_skin_" + char_id);
		Skin = Resources.LoadAll<Sprite>("skin_"+char_id);
        loadEnemy ();
		resetgame ();
	}

	public void PlayGame(){


        if (char_id == 0) { // Vien boi can
            Skill.GetChild(0).gameObject.SetActive(true);
            Skill.GetChild(1).gameObject.SetActive(false);
        } else { // TRung dai can
            Skill.GetChild(0).gameObject.SetActive(false);
            Skill.GetChild(1).gameObject.SetActive(true);
        }

        GameStatus = GameState.Playing;

		Character.GetComponent<PlayerController>().set_charanim(char_id);//co the gay skin__

		//set characterAnim
		soundbase.current.PlayIngameMusic ();

		resetgame ();
		loadnextboss ();
		Invoke ("changeBG",0.5f);//sau 0.5 giay thi change background

		// Item pairs appear from 15 s and then every 20 s. A coin item appears from 20 s and then
		// every 50 s. CancelInvoke in Win, Over and Stop stops both.
		InvokeRepeating ("createdubleItem", 15f, 20f);
		InvokeRepeating ("create_coinItem", 20f, 50f);
    }//end function play game

	void changeBG(){

		BG_ingame.SetActive (true);
		menuIngame.SetActive (true);
		BG_menu.SetActive (false);
	}

	void loadEnemy(){

		Skin_enemy = Resources.LoadAll<Sprite>("enemy");

		for (int i = 0; i < grid_enemy.transform.childCount; i++) {

			// Index 68 is skipped, so that grid cell gets no enemy icons.
			if (i == 68) { //loi thi i bang 68 chua biet tai sao
				Debug.Log(i);
			}
			else
				setEnemyMap (grid_enemy.transform.GetChild(i).GetChild(0), i);
        } //end for

	}

 
    /// <summary>
    /// Fills arr_enemy with five boss slots for a level, where -1 is empty. Levels below 4 get a
    /// single boss equal to the level. After that the pattern cycles every four levels. For
    /// example, level 6 (6 % 4 = 2) gives {2, -1, 4, -1, 3}.
    /// </summary>
    public void setEnemyMap(Transform obj, int level)
    {
        int[] arr = new int[5];
        if (level < 4)
        {
            arr = new int[] { -1, -1, level, -1, -1 };
        }
        else
        {
            switch ((level) % 4)
            {
                case 0:
                    arr = new int[] { -1, -1, (level) / 4 + 3, -1, -1 };
                    break;
                case 1:
                    arr = new int[] { (level) / 4 + 3, -1, -1, -1, (level) / 4 + 2 };
                    break;
                case 2:
                    arr = new int[] { (level) / 4 + 1, -1, (level) / 4 + 3, -1, (level) / 4 + 2 };
                    break;
                case 3:
                    arr = new int[] { (level) / 4 + 3, -1, (level) / 4 + 2, (level) / 4 + 1,(level)/4 };
                    break;
            }
        }

        // This also replaces the active boss queue, so calling it for a grid cell changes the list
        // the next fight uses.
        arr_enemy = arr;// set  arr_enemymap
        for (int i = 0; i < 5; i++)
        { 
            if(arr[i]!=-1)
            {
                obj.GetChild(i).GetComponent<Image>().sprite = Skin_enemy[arr[i]];
                obj.GetChild(i).GetComponent<Image>().SetNativeSize();
                obj.GetChild(i).gameObject.SetActive(true);
            }

            else obj.GetChild(i).gameObject.SetActive(false);
        }//end for

    }


	//load enemy xuat hien trong poolItem

	public void loadnextboss(){
		//load boss tiep theo
		StartCoroutine ("delaynextboss");
	}
		
	/// <summary>
	/// If no slot is left it calls Win at once. Otherwise, after 2 s, it spawns the highest-index
	/// boss still present and clears its slot.
	/// </summary>
	IEnumerator delaynextboss(){

		if ( checknumbBoss () == 0) {//chua boss nua

			enemy_menu.transform.GetChild (0).GetChild (0).GetComponent<Text> ().text = checknumbBoss().ToString();//check number boss

			Win();//gan bien gamestatus ve win neu het boss
		}

		yield return new WaitForSeconds (2f);

		int id_boss = -1;

		for (int i = 4; i >= 0; i--) {
			if (arr_enemy [i] != -1) {

				id_boss = i;
				break;
			}
		} //set id_enemy

		if (id_boss != -1) {// neu map con boss
			enemy_menu.transform.GetChild (0).GetChild (0).GetComponent<Text> ().text = checknumbBoss().ToString();  //check number boss

			enemy_menu.transform.GetChild (2).GetChild(0).GetChild(0).GetComponent<Image> ().sprite = Skin_enemy[arr_enemy[id_boss]];
				enemy_menu.transform.GetChild (2).GetChild(0).GetChild(0).GetComponent<Image> ().SetNativeSize ();//set level of boss



			GameObject boss = Instantiate (Enemy_prefabs[arr_enemy[id_boss]]);//in ra boss
			boss.transform.SetParent (poolEnemy.transform);
			boss.transform.localScale = new Vector2 (1f, 1f);//set kich thuoc boss
			// The boss starts 1000 units to the right at a random height between -200 and 200.
			boss.transform.localPosition += new Vector3 (1000f, Random.Range(-200f,200f), 0);//v tri ban dau cua boss
			// Clearing the slot stops the same boss from spawning again and lowers checknumbBoss.
			arr_enemy[id_boss] = -1;
			setEnemyBold (1f);//set mau mau
		}
	
	}


	int checknumbBoss(){
		int  n = 0;

		for (int i = 4; i >= 0; i--) {
			if (arr_enemy [i] != -1) {
				n += 1;
			}
		}
		return n;
	}

	public void setEnemyBold(float bold){
		enemy_menu.transform.GetChild (1).GetChild(0).GetChild(0).GetComponent<Image> ().fillAmount=bold;
	}


	//check the select skin of charactor, setcolor check
	public void loadchar(int id){ //id la charactor dang su dung trong game

		for (int i = 0; i < grid_char.transform.childCount; i++) {
			if (i == id) {
				grid_char.transform.GetChild (i).GetChild (3).gameObject.SetActive (true);
			} else {
				grid_char.transform.GetChild (i).GetChild (3).gameObject.SetActive (false);
			} //end if
		} //end for 

	}

	//set charactor
	public void loadskin(int id){ // id la charactor dang su dung
		char_id = id;
		loadchar (char_id);//load charactor
		PlayerPrefs.SetInt ("char",char_id);
		num_active_skin = PlayerPrefs.GetInt ("char_skin_" + char_id);//load char_skin how can active 
		Skin = Resources.LoadAll<Sprite>("skin_"+char_id);
		resetChar ();
	}

	void resetChar(){
		btn_upPower.SetActive (true);
		cur_skin = 0;
		setChar_sprite(0);
		Character.GetComponent<PlayerController> ().setBold_damn (0);
		Character.transform.GetChild (1).gameObject.SetActive(true);
		for (int i = 0; i < 3; i++) {
			Character.transform.GetChild(3).GetChild (i).gameObject.SetActive(false);
		} //end for i
		Character.transform.localPosition = new Vector2(-400,0);
		// Level 69 also switches on the full map; the boss map is rebuilt at every level.
		if (current_level == 69) {
			fullactive = true;
		}
		setEnemyMap (enemy_map , current_level- 1 );

	}


	/// <summary>
	/// Each press moves up one form. The button hides once cur_skin passes num_active_skin, so a
	/// player can go up to one form above the number bought.
	/// </summary>
	public void upPower(){
		if (GameStatus == GameState.Playing) {

			cur_skin += 1;

			if (cur_skin > num_active_skin)//num_active_skin is switch char
				btn_upPower.SetActive (false);
			
				//hieu ung bien hinh o day
			Character.GetComponent<PlayerController> ().updatePower ();
		
			StartCoroutine (delaysetChar());
		}
	}


	IEnumerator delaysetChar(){
		// The sprite changes only after 1 s, after the transform animation starts.
		yield return new WaitForSeconds (1f);
		setChar_sprite (cur_skin);
	}

	public void setChar_sprite(int cur_skin){

        //new character added
        CharName.text = charname[char_id];
        for (int i = 0; i < char_img.Length; i++) {
        // Skin is indexed by cur_skin, so the skin_<char> resource folder needs at least as many
        // sprites as the highest form reachable.
        char_img[i].sprite = Skin[cur_skin];
        char_img[i].SetNativeSize();
        }
		//end new character added
	}

	public void Win(){

		// The win reward is 20 coins per level, for example 100 at level 5, and it is paid in
		// outgame.
		levelbonus = current_level * 20;
		CancelInvoke ();


		old_level = current_level;
		current_level += 1;
		Dictionary<string, object> parameters = new Dictionary<string, object>();     
		parameters["level"]=current_level;     
		Analytics.CustomEvent("LEVEL_MAX", parameters);
		// maxlevelactive only ever rises, and it is saved at the end of outgame.
		if (current_level>maxlevelactive) {
			maxlevelactive = current_level;
		}//if level co boss vuot qua boss maxlevel se tang cao dan , level cua map se giu nguyen
		Character.transform.GetComponent<PlayerController> ().stopPlayer ();

		GameStatus = GameState.Win;
		
        StartCoroutine (outgame(GameStatus));
	}

	public void Over(){
		
		CancelInvoke ();

		old_level = current_level;

		// A loss drops the player back two levels, but never below 1.
		if (current_level > 2) {
			current_level -= 2;
		} else {
			current_level = 1;
		}
		Character.transform.GetChild (1).gameObject.SetActive (false);//false laser
		//danh bai thi the hien cho Gameover
		GameStatus = GameState.Lose;
		Character.transform.GetComponent<PlayerController> ().stopPlayer ();
		// This assumes a boss is the first child of poolEnemy.
		poolEnemy.transform.GetChild (0).GetComponent<EnemyController> ().stopBoss ();



        StartCoroutine (outgame(GameStatus));
	}

	public void Stop(){
		CancelInvoke ();
		StopCoroutine ("delaynextboss");
		StopCoroutine ("createItem");
		old_level = current_level-1;

		for (int i = 0; i < pool_items.transform.childCount; i++) {
			Destroy (pool_items.transform.GetChild (i).gameObject);
		} //end for

		GameStatus = GameState.Start;

		BG_ingame.SetActive (false);
		BG_menu.SetActive (true);
		Character.transform.GetChild (1).gameObject.SetActive (false);
		Character.transform.GetComponent<PlayerController> ().stopPlayer ();
		if (poolEnemy.transform.childCount != 0) {
			poolEnemy.transform.GetChild (0).GetComponent<EnemyController> ().stopBoss ();
		}
	}

	/// <summary>
	/// Plays the timed end sequence: the banner, then an interstitial ad, then the summary rows
	/// shown one by one. Progress is saved only at the very end.
	/// </summary>
	private IEnumerator outgame(GameState stt){//wait for endgame time
		yield return new WaitForSeconds (1.5f);

        if (stt == GameState.Win)
        {
            Title_endgame.text = "victory";
            popup_endgame.transform.GetChild(0).gameObject.SetActive(true);
            popup_endgame.transform.GetChild(1).gameObject.SetActive(false);
            popup_endgame.SetActive(true);
            popup_endgame.transform.GetChild(0).GetComponent<DOTweenAnimation>().DOPlay();

        }
        else
        {
            Title_endgame.text = "game over";
            popup_endgame.transform.GetChild(0).gameObject.SetActive(false);
            popup_endgame.transform.GetChild(1).gameObject.SetActive(true);
            popup_endgame.SetActive(true);
            popup_endgame.transform.GetChild(1).GetComponent<DOTweenAnimation>().DOPlay();
        }
        yield return new WaitForSeconds (1f);



		// No ad on the visit that opens the rating prompt (numRate 9 becoming 10) or when ads are
		// removed.
		if (numRate != 9 && !CC_DevControl.Current.remove_ad)
			CC_Ad.Current.ShowInterstitial ();
		yield return new WaitForSeconds (.5f);


        if (stt == GameState.Win)
            popup_endgame.transform.GetChild(0).GetComponent<DOTweenAnimation>().DORewind();
        else
            popup_endgame.transform.GetChild(1).GetComponent<DOTweenAnimation>().DORewind();

        popup_endgame.SetActive(false);




        //overPanel
        Pa_Over.transform.GetChild (2).GetChild (3).GetChild(0).gameObject.SetActive (false);//false reward for win
		Pa_Over.transform.GetChild (2).GetChild (4).GetChild(0).gameObject.SetActive (false);//false fee for over
		Pa_Over.transform.GetChild (2).GetChild (2).gameObject.SetActive (false);//false total money
		Pa_Over.transform.GetChild (2).GetChild (5).GetChild(0).gameObject.SetActive (false);//false total button

		BG_ingame.SetActive (false);
		BG_menu.SetActive (true);

		Pa_Over.SetActive (true);
		Pa_main.SetActive (false);
        // The level bonus is added here. Ear_coins was already added to coins as it was earned.
        coins += levelbonus;
        numRate += 1;
        PlayerPrefs.SetInt ("rate", numRate);
        if (numRate == 10) popupRate.SetActive(true);
		yield return new WaitForSeconds (0.4f);

		soundbase.current.earncoins (); //sound

		Pa_Over.transform.GetChild (2).GetChild (3).GetChild (0).GetComponent<TextMeshProUGUI> ().text = levelbonus.ToString ();
		Pa_Over.transform.GetChild (2).GetChild (3).GetChild(0).gameObject.SetActive (true);//true reward for win

		yield return new WaitForSeconds (0.4f);

		soundbase.current.earncoins ();//sound

		Pa_Over.transform.GetChild (2).GetChild (4).GetChild(0).GetComponent <TextMeshProUGUI> ().text = Ear_coins.ToString ();
		Pa_Over.transform.GetChild (2).GetChild (4).GetChild(0).gameObject.SetActive (true);//true fee for game

		yield return new WaitForSeconds (0.6f);

		soundbase.current.earncoins ();//sound

        TotalEarCoin = levelbonus + Ear_coins;
        Pa_Over.transform.GetChild (2).GetChild (2).GetComponent<TextMeshProUGUI> ().text = TotalEarCoin.ToString ();
		Pa_Over.transform.GetChild (2).GetChild (2).gameObject.SetActive (true);//true total money
		yield return new WaitForSeconds (0.4f);

		soundbase.current.getcoins ();//sound

		Pa_Over.transform.GetChild (2).GetChild (5).GetChild(0).gameObject.SetActive (true);//true total button

		// Saved last, so leaving before the sequence ends loses the level change.
		PlayerPrefs.SetInt("level", current_level);
		PlayerPrefs.SetInt ("level_max", maxlevelactive);
	}    

    public void resetRate()
    {
        numRate = 0;
        PlayerPrefs.SetInt("rate", 0);
    }
    

	//neu dollver_game ve 0 thi xoa pool enemy neu khong dua boss da danh vao pool
	public void resetgame(){
        btn_x2coin.SetActive(true);
        TotalEarCoin = 0;     
        Ear_coins = 0;
		levelbonus = 0;
		resetChar ();
		if (poolEnemy.transform.childCount != 0) {
			poolEnemy.transform.GetChild (0).GetComponent<EnemyController> ().destroyBoss ();
		}

	}


	void create_coinItem(){
		GameObject item = Instantiate (item_prefabs[4]);
		item.transform.SetParent (pool_items.transform);
		item.transform.localScale = new Vector2 (1f, 1f);
		item.transform.localPosition = new Vector2(700,Random.Range (-300,300));
	}

	void createdubleItem(){
		StartCoroutine("createItem");

	}

	IEnumerator createItem(){
		GameObject item = Instantiate (item_prefabs[Random.Range(0,4)]);
		item.transform.SetParent (pool_items.transform);
		item.transform.localScale = new Vector2 (1f, 1f);
		item.transform.localPosition = new Vector2(700,Random.Range (-300,300));

		yield return new WaitForSeconds (1.2f);
		GameObject item2 = Instantiate (item_prefabs[Random.Range(0,4)]);
		item2.transform.SetParent (pool_items.transform);
		item2.transform.localScale = new Vector2 (1f, 1f);
		item2.transform.localPosition = new Vector2(700,Random.Range (-300,300));

	}

	public void plusCoins(){
		// At or beyond the best level a coin is worth 200. Replaying lower levels pays 50 less per
		// level behind, never below 20. For example, 2 behind gives 100.
		if (current_level >= maxlevelactive) {

			Ear_coins += 200;
			coins += 200;
		} else {
			
			Ear_coins += 200 - Mathf.Clamp ((maxlevelactive - current_level) * 50, 0, 180);
			coins = coins + 200 - Mathf.Clamp ((maxlevelactive - current_level) * 50, 0, 180);

		} //end if
	} //end plusCoins function;

	public void X2Coins(){
		
		// Pays TotalEarCoin once more, so the shown total is double. The button hides so this
		// cannot repeat.
		coins = coins + TotalEarCoin;
		Pa_Over.transform.GetChild (2).GetChild (2).GetComponent<TextMeshProUGUI> ().text = (2*TotalEarCoin).ToString ();
		//btn x2coin will be disabled
		btn_x2coin.SetActive(false);

	}




	public void freecoins(int id){
		// The 500 coins are paid once per offer, marked with -1. The links still open on every
		// call.
		if (PlayerPrefs.GetInt ("free" + id) == 0) {
			PlayerPrefs.SetInt ("free" + id,-1);
			coins += 500;
			soundbase.current.getcoins ();
		}

		switch (id) {
		case 1:
			Application.OpenURL ("https://www.facebook.com/studio.example");
			break;
		case 2:
			openrate_test ();
			break;
		}

	}

	public void invitecoin(){
		coins += 500;
		soundbase.current.getcoins ();
	}

	public void AddcoinsAds(){
		coins += 200;
		soundbase.current.getcoins ();
	}

	public void activeSkin(int idPrice){ //id is level of charactor  that use money to update

        // A form can only be bought if it is at most two above num_active_skin, so forms are
        // unlocked in order.
        if(idPrice > num_active_skin+2)
        {
            popupskin.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = "Level "+idPrice+" is required to upgrade to previous level "+(idPrice-1);

            popupskin.SetActive(true);
        }
        //end if

        else{
            if (coins >= PriceSkin[idPrice])
            { //enough money
                coins -= PriceSkin[idPrice];

                soundbase.current.cheer();
                //change string into message
                num_active_skin++;
                // Bought forms are saved per character.
                PlayerPrefs.SetInt("char_skin_" + char_id, num_active_skin);

                popupskin.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = "Cool! You are Super Saiyan "+idPrice;

                popupskin.SetActive(true);
                ListPositionCtrl.Instance.updateActive();


            }
            else
            {
                popup.SetActive(true);
            } //end if

        }//end if

	} //end activeSkin function;
	
	public void OnEnableSale(int per){
		per_sale = per;
		sale1.transform.GetChild (0).GetComponent<Text> ().text = per.ToString ();
		sale2.transform.GetChild (0).GetChild (0).GetComponent<Text> ().text = per.ToString ();
		sale1.SetActive (true);
		sale2.SetActive (true);

		int i = 0;
		foreach (Transform child in CoinsGird.transform) {

			if (i > 1) {
				//change all text of buttons price 
				child.GetChild(1).GetChild (0).gameObject.SetActive (false);
				// The first two children are skipped, and child i maps to price[i-2]. With a 20%
				// sale, 10000 shows as 12000.
				child.GetChild(1).GetChild(1).GetChild(1).GetComponent<TextMeshProUGUI>().text = convertnumber (Mathf.Round (per * price [i - 2] / 100f + price [i - 2]).ToString ());
				child.GetChild(1).GetChild(1).gameObject.SetActive (true);
			}
			i++;
		}
	}


	public void Iap_Coins(int id){
		if (id > 0) {
			soundbase.current.getcoins ();
			// The shop id is shifted by one from the price index, so id 1 buys price[0] plus the
			// sale bonus. per_sale is 0 until OnEnableSale runs.
			coins += (int)(per_sale * price[id - 1] / 100f + price[id-1]);




        }
		else if (id < 0) {
			CC_DevControl.Current.remove_ad = true;
			// Id -1 removes ads for 7 days from UnbiasedTime.Instance.Now(). Id -2 sets a separate
			// remove_ads flag.
			if (id == -1)
				PlayerPrefs.SetString ("end_remove_ads_day", UnbiasedTime.Instance.Now ().AddDays (7).ToString ());
			if (id == -2)
				PlayerPrefs.SetInt ("remove_ads", 1);

		} 
	}

	string convertnumber(string numb){
		string result = numb;
		for (int i = numb.Length-3; i > 0; i-=3) {

			result = result.Insert (i, ".");
		}
		return result;
	}

	public void openrate(){
        Application.OpenURL("https://play.google.com/store/apps/details?id="+Application.identifier);

    }

    public void openMoregame()
    {
        Application.OpenURL("https://play.google.com/store/apps/dev?id=DEVELOPER_ID");

    }

    public void openrate_test()
    {
        Application.OpenURL("https://studio.example/rate");

    }
	//end rate


}

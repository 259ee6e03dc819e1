using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public enum Langue
{
    Eg,
    Fr,
    Es,
    Ru,
    Turk,
    Gr,
    Hindi,
    ch,
    Pl,
    Bahasa,
    Japanese,
    Korea
}

public enum cc
{
    Player_life,
    Boss_atk,
    Boss_Life,
    Bot_life,
    Bot_atk,
    Player_dmg
}

public enum Adztype
{
    admob,
    unity,
    charboost,
    vungle
}
public class GameManager : MonoBehaviour {

    public static GameManager me { get; private set; }
    public static bool Sound = true;
    public Texture2D ShareTexture;

    [Header("INFO")]
    public int inlevel;
    public int incar;
    public int inperso;
    public int inweapon;
    public int inmat;

    public int score;
    public int Best_score;
    public List<int> lvl;
    public List<int> lvl_star;
    [Header("GAME")]
    public bool sendnotification;
    public bool draw_bonus;
    public bool can_quit;
    public List<int> custom_skin;
    public int pause;
    public bool multi;
    public bool iamserver;
    public int option_control;
    public List<Stuff> car;
    public List<Stuff> perso;
    public List<Stuff> weapon;
    public List<Stuff> level;
    public List<Stuff> stuff;
    public List<myoption> option;
    public bool chart;
    public bool inapp;
    public bool _isInited = false;
    private string ServerPath = "http://dorrara.example/adz/_call.php?game=";
    private string admobId = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
	public string IDGame="com.garvaro.heroicquestgloryandfortune";
	public int IDapp=289;
    private string admobVideo = string.Empty;
    [Header("Option")]
    public int difficulty = 0;
    public bool ready;

    public int cost = 25000;
    public float cost_multplicateur = 1.2f;
    public int money = 10000;
    public int gemme = 100;
    public int wood= 100;
    public int food = 100;
    public bool pub_ready = true;
    public string lastscene;
    public string[] LevelTable;

    public bool inapp_debug_mod = true;
    [System.Serializable]
    public class Stuff
    {
        public bool igot;
        public bool inapp;
        public GameObject iam;
        public GameObject iampresent;
        public string name;
        public int cost;
        public int atk;
        public int def;
        public int speed;
        public int nitro;
        public int level;
        public int group;
        public int score;
        public int best;
        public int play;
        public float multi_atk;
        public float multi_speed;
        public Texture2D texture;
        public int point;
        public Sprite texture_sprite;
        public Stuff()
        {
            atk = 1;
            def = 1;
            speed = 1;
            cost = 1;
            nitro = 1;
        }
        public Stuff(int natk,int ndef,int nspeed,int ncost,int nnitro,GameObject niam,string nname,bool nigot)
        {
            atk = natk;
            def = ndef;
            speed = nspeed;
            cost = ncost;
            nitro = nnitro;
            iam = niam;
            name = nname;
            igot = nigot;
        }
    }
    [System.Serializable]
    public class myoption
    {
        public List<string> name;
        public int active;
    }


    [Header("MENU")]
    public Font police;
    public Sprite image_base;
    public Sprite image_splash, image_money, image_gemme, image_buy, image_play;
    public DateTime last_time_played;
    public float pow = 0;
    public float life = 0;
    public int gold_bonus = 0;
    public Langue lang;

    public string info="";
    public string consol="";
    public List<int> igot_skill,igot_now_skill;
    public List<int> igot_food,igot_now_food;

    public bool IsRewardedVideoAdReady = false;
    public List<Adztype> pub_type;
    public int pub_now=0;

    [Header("INVENTAIRE")]
    public List<int> item_bag;
    public List<int> item_stuff;
    public int ilvl;
    public float atk, def, mtk;
    public int fakeloot;
    private List<string> myNum;

    // Use this for initialization
    void Awake()
    {
        me = this;
        SceneManager.sceneLoaded += OnLevelChange;
    }
    public void OnLevelChange(Scene scene, LoadSceneMode mode)
    {
        CacheAdz();
        DG.Tweening.DOTween.Init();
    }
    void Start () {

#if UNITY_ANDROID
            SA.Common.Pattern.Singleton<AndroidAdMobController>.Instance.Init(admobId);
            SA.Common.Pattern.Singleton<AndroidAdMobController>.Instance.SetInterstisialsUnitID(admobId);   

            if (admobVideo != string.Empty)
            { 
                SA.Common.Pattern.Singleton<AndroidAdMobController>.Instance.SetRewardedVideoAdUnitID(admobVideo);
                SA.Common.Pattern.Singleton<AndroidAdMobController>.Instance.OnRewardedVideoLoaded += HandleOnRewardedVideoLoaded  ;
                SA.Common.Pattern.Singleton<AndroidAdMobController>.Instance.OnRewardedVideoAdClosed += HandleOnRewardedVideoAdClosed  ;
                SA.Common.Pattern.Singleton<AndroidAdMobController>.Instance.LoadRewardedVideo();
            }
#endif


        lang = (Langue)check_langue();

        if (Screen.width > 1280)
            Screen.SetResolution(Screen.width / 2, Screen.height / 2, true);
        
            DontDestroyOnLoad(gameObject);
        LoadData();

        if (chart == false)
        {
            chart = true;
        }


        ServerPath += string.Empty;
        DateTime time_now = DateTime.Now;

        DateTime travelTime = new DateTime(1983, 12, 5, 5, 47, 0);
        TimeSpan travelLength = travelTime - time_now;

        print(travelLength.TotalSeconds+"travelTime: " + travelLength);
        TimeSpan leftTime = last_time_played - time_now;
        double lasting_hour= leftTime.TotalHours;
        print("last game: " + lasting_hour);
        int h=(int)Mathf.Abs((float)lasting_hour);
        pow = Mathf.Clamp(pow+h,0,12);
        gold_bonus= Mathf.Clamp(h,0,12) *100;
        money += gold_bonus;
        if (draw_bonus&&gold_bonus!=0)
        Give_money();

        if (Application.platform == RuntimePlatform.Android)
        {
        }
        if (inapp)
        {
            AndroidInAppPurchaseManager.Client.AddProduct("new.all");
            if (me.car.Count > 0)
            {
                for (int i = 0; i < me.car.Count; i++)
                {
                    GoogleProductTemplate aaa = new GoogleProductTemplate();
                    aaa.SKU = string.Format("car.{0}", i);

                    string tname="News Cars";
                    if (me.car[i].name != string.Empty)
                        tname = me.car[i].name;

                    aaa.Title = tname;
                    aaa.Description = tname;
                    AndroidInAppPurchaseManager.Client.AddProduct(aaa);
                }
            }
            if (me.perso.Count > 0)
            {
                for (int i = 0; i < me.perso.Count; i++)
                {
                    GoogleProductTemplate aaa = new GoogleProductTemplate();
                    aaa.SKU = string.Format("perso.{0}", i);

                    string tname = "News Heros";
                    if (me.perso[i].name != string.Empty)
                        tname = me.perso[i].name;

                    aaa.Title = tname;
                    aaa.Description = tname;
                    AndroidInAppPurchaseManager.Client.AddProduct(aaa);
                }
            }
            if (me.weapon.Count > 0)
            {
                for (int i = 0; i < me.weapon.Count; i++)
                {
                    GoogleProductTemplate aaa = new GoogleProductTemplate();
                    aaa.SKU = string.Format("weapon.{0}", i);

                    string tname = "News GUNS";
                    if (me.weapon[i].name != string.Empty)
                        tname = me.weapon[i].name;

                    aaa.Title = tname;
                    aaa.Description = tname;
                    AndroidInAppPurchaseManager.Client.AddProduct(aaa);
                }
            }
            AndroidInAppPurchaseManager.ActionProductPurchased += OnProductPurchased;
            AndroidInAppPurchaseManager.ActionProductConsumed += OnProductConsumed;
            AndroidInAppPurchaseManager.ActionBillingSetupFinished += OnBillingConnected;
           AndroidInAppPurchaseManager.Client.Connect();
        }
    }

    void HandleOnRewardedVideoAdClosed  () 
    {
        IsRewardedVideoAdReady = false; 
        gold_bonus = 5000;
        money += gold_bonus;
        Give_money();
        SA.Common.Pattern.Singleton<AndroidAdMobController>.Instance.LoadRewardedVideo();
    }

    void HandleOnRewardedVideoLoaded () 
    {
        IsRewardedVideoAdReady = true;

    }

    public void ShowRewardVideo(){
        SA.Common.Pattern.Singleton<AndroidAdMobController>.Instance.ShowRewardedVideo();
    }

    private void OnApplicationQuit()
    {

        UnityEngine.Debug.Log("Application ending after " + Time.time + " seconds");

    }
    public void Give_money()
    {
        GameObject loot=(GameObject)Instantiate(Resources.Load("gold_bonus"), Vector3.zero, Quaternion.identity);
        Destroy(loot,5);
    }
    public void CacheAdz()
    {
        Debug.Log("Cache ADz");
       
        SA.Common.Pattern.Singleton<AndroidAdMobController>.Instance.LoadInterstitialAd();
    }

    public void Show_Pub()
    {
        SA.Common.Pattern.Singleton<AndroidAdMobController>.Instance.ShowInterstitialAd();
        CacheAdz();
    }

    public void adz_cycle()
    {
        Adztype pub = pub_type[pub_now % pub_type.Count];
        ShowAd_unity(pub);
    }
    public void ShowAd_unity(Adztype pub)
    {
        print("PUB ADZ"+ pub.ToString());
        if (pub == Adztype.admob)
        {
        }
        if (pub == Adztype.charboost)
        {
            SA.Common.Pattern.Singleton<AndroidAdMobController>.Instance.ShowInterstitialAd();
        }
        if (pub == Adztype.unity)
        {
        }
        if (pub == Adztype.vungle)
        {
        }
        pub_now++;
    }
    public void after_pub()
    {
        print("pub_ready");
        pub_ready = true;
    }

    // PURCHASE EVENTS
    public void OnProcessingPurchasedProduct(GooglePurchaseTemplate purchase) {
        if (purchase.SKU == "new.all")
        {
            unlock_all_game();     
        }
        else
        {
            if (purchase.SKU.Contains("perso."))
            {
                string sku = purchase.SKU.Replace("perso.", string.Empty);
                int result = int.Parse(sku);
                me.perso[result].igot = true;
            }
            if (purchase.SKU.Contains("car."))
            {
                string sku = purchase.SKU.Replace("car.", string.Empty);
                int isku = int.Parse(sku);
                me.car[isku].igot = true;
            }
            if (purchase.SKU.Contains("weapon."))
            {
                string sku = purchase.SKU.Replace("weapon.", string.Empty);
                int isku = int.Parse(sku);
                me.weapon[isku].igot = true;
            }
            StartCoroutine("saveProgress");
        }

    
    }

    public void unlock_all_game()
    {
        int count=0;
        foreach (Stuff item in car)
        {
            item.igot = true;
            count++;
        }
        count = 0;
        foreach (Stuff item in perso)
        {
            item.igot = true;
            count++;
        }
        count = 0;
        foreach (Stuff item in weapon)
        {
            item.igot = true;
            count++;
        }

        me.money = 999999;
        me.gemme = 999999;
        StartCoroutine(me.saveProgress());  
    }

    public void OnProcessingConsumeProduct(GooglePurchaseTemplate purchase) {}

    public void OnProductPurchased(BillingResult result)
    {
        
        if(result.IsSuccess) {
            if(inapp_debug_mod)
               AndroidMessage.Create("Product Purchased", result.Purchase.SKU + "\n Full Response: " + result.Purchase.OriginalJson);
            OnProcessingPurchasedProduct(result.Purchase); 
        } else {
            if (inapp_debug_mod)
                AndroidMessage.Create("Product Purchase Failed", result.Response.ToString() + " " + result.Message);
        }
        
        UnityEngine.Debug.Log("Purchased Responce: " + result.Response.ToString() + " " + result.Message);

        UnityEngine.Debug.Log(result.Purchase.OriginalJson);

        Menu.me.ready = true;
    }


    public void OnProductConsumed(BillingResult result) {
        if(result.IsSuccess) {
            if (inapp_debug_mod)
                AndroidMessage.Create("Product Consumed", result.Purchase.SKU + "\n Full Response: " + result.Purchase.OriginalJson);
            OnProcessingConsumeProduct(result.Purchase); 
        } else {
            AndroidMessage.Create("Product Cousume Failed", result.Response.ToString() + " " + result.Message);
        }
        
        UnityEngine.Debug.Log("Cousume Responce: " + result.Response.ToString() + " " + result.Message);
        Menu.me.ready = true;
    }

    public void OnBillingConnected(BillingResult result) {
        AndroidInAppPurchaseManager.ActionBillingSetupFinished -= OnBillingConnected;
        if(result.IsSuccess) {
            AndroidInAppPurchaseManager.Client.RetrieveProducDetails();
            AndroidInAppPurchaseManager.ActionRetrieveProducsFinished += OnRetrieveProductsFinised;
        }
        if (inapp_debug_mod)
            AndroidMessage.Create("Connection Responce", result.Response.ToString() + " " + result.Message);
        UnityEngine.Debug.Log("Connection Responce: " + result.Response.ToString() + " " + result.Message);
    }

    public void OnRetrieveProductsFinised(BillingResult result)
    {
        AndroidInAppPurchaseManager.ActionRetrieveProducsFinished -= OnRetrieveProductsFinised;
        if(result.IsSuccess)
        {
            // Store information has been updated
            if(inapp_debug_mod)
            {
                AndroidMessage.Create("Success", "Billing init complete inventory contains: " + AndroidInAppPurchaseManager.Client.Inventory.Purchases.Count + " products");
            }

            if(AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased("new.all"))
            {
                if (inapp_debug_mod)
                {
                    AndroidMessage.Create("Success", "j'ai déjà achetez le produit");
                }
            }
            else
            {
                _isInited = true;
            }
        }
        else
        {
            if (inapp_debug_mod)
                AndroidMessage.Create("Connection Responce", result.Response.ToString() + " " + result.Message);
        }
        UnityEngine.Debug.Log("Connection Responce: " + result.Response.ToString() + " " + result.Message);
    }

    //BASIC SETTING'S|
    public void option_sound(bool Sound)
    {
        if (Sound)
        {
            GameObject.Find("GameManager").GetComponent<AudioSource>().volume = 0.444f;
        }
        else
        {
            GameObject.Find("GameManager").GetComponent<AudioSource>().volume = 0f;
        }
    }
    public int check_langue()
    {
        int result = 0;
        if (Application.systemLanguage == SystemLanguage.Arabic)
            result = (int)Langue.Eg;
        if(Application.systemLanguage==SystemLanguage.Chinese)
            result = (int)Langue.ch;
        if (Application.systemLanguage == SystemLanguage.ChineseSimplified)
            result = (int)Langue.ch;
        if (Application.systemLanguage == SystemLanguage.ChineseTraditional)
            result = (int)Langue.ch;
        if(Application.systemLanguage==SystemLanguage.Dutch)
            result = (int)Langue.Eg;
        if(Application.systemLanguage==SystemLanguage.French)
            result = (int)Langue.Fr;
        if (Application.systemLanguage == SystemLanguage.Italian)
            result = (int)Langue.Eg;
        if (Application.systemLanguage == SystemLanguage.Korean)
            result = (int)Langue.Korea;
        if (Application.systemLanguage == SystemLanguage.Portuguese)
            result = (int)Langue.Eg;
        if (Application.systemLanguage == SystemLanguage.Russian)
            result = (int)Langue.Ru;
        if (Application.systemLanguage == SystemLanguage.Turkish)
            result = (int)Langue.Turk;

        return result;
    }
    private void LateUpdate()
    {
        if (can_quit==false)
            return;
        if(SceneManager.GetActiveScene().name!="Menu"&& Input.GetKeyDown("escape"))
        {
            if(easy.me!=null)
                easy.me.finish("GameManager Escape");
            else
                SceneManager.LoadScene("Menu");
        }
    }
    public void LoadData()
    {
        // Make sure we've saved this key before
        if (!ES2.Exists("lvlb"))
        {
            // The key has not been saved before
            me.incar = 0;
            me.inperso = 0;
            me.inlevel=0;
            me.inweapon = 0;
            return;
        }
        else
        {
            // Load the list that we saved before
            lvl = ES2.LoadList<int>("lvlb" + "?encrypt=true&password=SAVE_PASSWORD_A");
            lvl_star = ES2.LoadList<int>("lvlstar" + "?encrypt=true&password=SAVE_PASSWORD_B");
            score = ES2.Load<int>("score" + "?encrypt=true&password=SAVE_PASSWORD_B");
            Best_score = ES2.Load<int>("Best_score" + "?encrypt=true&password=SAVE_PASSWORD_B");
            money = ES2.Load<int>("money" + "?encrypt=true&password=SAVE_PASSWORD_B");
            gemme = ES2.Load<int>("gemme" + "?encrypt=true&password=SAVE_PASSWORD_B");
            custom_skin = ES2.LoadList<int>("custom_skin" + "?encrypt=true&password=SAVE_PASSWORD_B");
            pow = ES2.Load<float>("powa" + "?encrypt=true&password=SAVE_PASSWORD_B");
            life = ES2.Load<float>("lifea" + "?encrypt=true&password=SAVE_PASSWORD_B");

            long last_temp = ES2.Load<long>("last_time_played" + "?encrypt=true&password=SAVE_PASSWORD_B");
            print("Last"+last_temp);
            last_time_played = DateTime.FromBinary(last_temp);
  
            int count = 0;
            foreach (Stuff item in car)
            {
                item.igot = ES2.Load<bool>(count.ToString() + "igotcar" + "?encrypt=true&password=SAVE_PASSWORD_B");
                item.atk = ES2.Load<int>(count.ToString() + "atkcar" + "?encrypt=true&password=SAVE_PASSWORD_B");
                item.def = ES2.Load<int>(count.ToString() + "defcar" + "?encrypt=true&password=SAVE_PASSWORD_B");
                item.speed = ES2.Load<int>(count.ToString() + "speedcar" + "?encrypt=true&password=SAVE_PASSWORD_B");
                item.level = ES2.Load<int>(count.ToString() + "levelcar" + "?encrypt=true&password=SAVE_PASSWORD_B");
                item.nitro = ES2.Load<int>(count.ToString() + "nitrocar" + "?encrypt=true&password=SAVE_PASSWORD_B");
                count++;
            }
            count = 0;
            foreach (Stuff item in perso)
            {
                item.igot = ES2.Load<bool>(count.ToString() + "igotperso" + "?encrypt=true&password=SAVE_PASSWORD_B");
                item.atk = ES2.Load<int>(count.ToString() + "atkperso" + "?encrypt=true&password=SAVE_PASSWORD_B");
                item.def = ES2.Load<int>(count.ToString() + "defperso" + "?encrypt=true&password=SAVE_PASSWORD_B");
                item.speed = ES2.Load<int>(count.ToString() + "speedperso" + "?encrypt=true&password=SAVE_PASSWORD_B");
                item.level = ES2.Load<int>(count.ToString() + "levelperso" + "?encrypt=true&password=SAVE_PASSWORD_B");
                item.nitro = ES2.Load<int>(count.ToString() + "nitroperso" + "?encrypt=true&password=SAVE_PASSWORD_B");
                count++;
            }
            count = 0;
            foreach (Stuff item in weapon)
            {
                item.igot = ES2.Load<bool>(count.ToString() + "igotweapon" + "?encrypt=true&password=SAVE_PASSWORD_B");
                item.atk = ES2.Load<int>(count.ToString() + "atkweapon" + "?encrypt=true&password=SAVE_PASSWORD_B");
                item.def = ES2.Load<int>(count.ToString() + "defweapon" + "?encrypt=true&password=SAVE_PASSWORD_B");
                item.speed = ES2.Load<int>(count.ToString() + "speedweapon" + "?encrypt=true&password=SAVE_PASSWORD_B");
                item.level = ES2.Load<int>(count.ToString() + "levelweapon" + "?encrypt=true&password=SAVE_PASSWORD_B");
                item.nitro = ES2.Load<int>(count.ToString() + "nitroweapon" + "?encrypt=true&password=SAVE_PASSWORD_B");
                count++;
            }
            //levelxp

            ilvl= ES2.Load<int>("ilvl" + "?encrypt=true&password=SAVE_PASSWORD_B");
            atk= ES2.Load<float>("atk" + "?encrypt=true&password=SAVE_PASSWORD_B");
            def= ES2.Load<float>("def" + "?encrypt=true&password=SAVE_PASSWORD_B");
            mtk= ES2.Load<float>("mtk" + "?encrypt=true&password=SAVE_PASSWORD_B");

            item_bag = ES2.LoadList<int>("item_bag" + "?encrypt=true&password=SAVE_PASSWORD_B");
            item_stuff = ES2.LoadList<int>("item_stuff" + "?encrypt=true&password=SAVE_PASSWORD_B");
            fakeloot = ES2.Load<int>("fakeloot" + "?encrypt=true&password=SAVE_PASSWORD_B");

            inlevel = ES2.Load<int>("inlevel" + "?encrypt=true&password=SAVE_PASSWORD_B");
        

        }
        print("LOAD FINISH");
    }
    public IEnumerator saveProgress()
    {
            ES2.Save(me.lvl,"lvlb" + "?encrypt=true&password=SAVE_PASSWORD_A");
            ES2.Save(me.lvl_star, "lvlstar" + "?encrypt=true&password=SAVE_PASSWORD_B");
            ES2.Save(me.score, "score" + "?encrypt=true&password=SAVE_PASSWORD_B");
            ES2.Save(me.Best_score, "Best_score" + "?encrypt=true&password=SAVE_PASSWORD_B");
            ES2.Save(me.money, "money" + "?encrypt=true&password=SAVE_PASSWORD_B");
            ES2.Save(me.gemme, "gemme" + "?encrypt=true&password=SAVE_PASSWORD_B");
            ES2.Save(me.custom_skin, "custom_skin" + "?encrypt=true&password=SAVE_PASSWORD_B");
            ES2.Save(DateTime.Now.ToBinary(), "last_time_played" + "?encrypt=true&password=SAVE_PASSWORD_B");
            ES2.Save(me.pow, "powa" + "?encrypt=true&password=SAVE_PASSWORD_B");
            ES2.Save(me.life, "lifea" + "?encrypt=true&password=SAVE_PASSWORD_B");

        int count = 0;
            foreach (Stuff item in car)
            {
                ES2.Save<bool>(item.igot, count.ToString() + "igotcar" + "?encrypt=true&password=SAVE_PASSWORD_B");
                ES2.Save<int>(item.atk, count.ToString() + "atkcar" + "?encrypt=true&password=SAVE_PASSWORD_B");
                ES2.Save<int>(item.def, count.ToString() + "defcar" + "?encrypt=true&password=SAVE_PASSWORD_B");
                ES2.Save<int>(item.speed, count.ToString() + "speedcar" + "?encrypt=true&password=SAVE_PASSWORD_B");
                ES2.Save<int>(item.level, count.ToString() + "levelcar" + "?encrypt=true&password=SAVE_PASSWORD_B");
                ES2.Save<int>(item.nitro, count.ToString() + "nitrocar" + "?encrypt=true&password=SAVE_PASSWORD_B");
                count++;
            }
            count = 0;
            foreach (Stuff item in perso)
            {
                ES2.Save<bool>(item.igot, count.ToString() + "igotperso" + "?encrypt=true&password=SAVE_PASSWORD_B");
                ES2.Save<int>(item.atk, count.ToString() + "atkperso" + "?encrypt=true&password=SAVE_PASSWORD_B");
                ES2.Save<int>(item.def, count.ToString() + "defperso" + "?encrypt=true&password=SAVE_PASSWORD_B");
                ES2.Save<int>(item.speed, count.ToString() + "speedperso" + "?encrypt=true&password=SAVE_PASSWORD_B");
                ES2.Save<int>(item.level, count.ToString() + "levelperso" + "?encrypt=true&password=SAVE_PASSWORD_B");
                ES2.Save<int>(item.nitro, count.ToString() + "nitroperso" + "?encrypt=true&password=SAVE_PASSWORD_B");
            count++;
            }
            count = 0;
            foreach (Stuff item in weapon)
            {
                ES2.Save<bool>(item.igot, count.ToString() + "igotweapon" + "?encrypt=true&password=SAVE_PASSWORD_B");
                ES2.Save<int>(item.atk, count.ToString() + "atkweapon" + "?encrypt=true&password=SAVE_PASSWORD_B");
                ES2.Save<int>(item.def, count.ToString() + "defweapon" + "?encrypt=true&password=SAVE_PASSWORD_B");
                ES2.Save<int>(item.speed, count.ToString() + "speedweapon" + "?encrypt=true&password=SAVE_PASSWORD_B");
                ES2.Save<int>(item.level, count.ToString() + "levelweapon" + "?encrypt=true&password=SAVE_PASSWORD_B");
                ES2.Save<int>(item.nitro, count.ToString() + "nitroweapon" + "?encrypt=true&password=SAVE_PASSWORD_B");
                count++;
            }
            //levelxp
            ES2.Save<int>(me.ilvl, "ilvl" + "?encrypt=true&password=SAVE_PASSWORD_B");
            ES2.Save<float>(me.atk, "atk" + "?encrypt=true&password=SAVE_PASSWORD_B");
            ES2.Save<float>(me.def, "def" + "?encrypt=true&password=SAVE_PASSWORD_B");
            ES2.Save<float>(me.mtk, "mtk" + "?encrypt=true&password=SAVE_PASSWORD_B");

            ES2.Save<List<int>>(me.item_bag, "item_bag" + "?encrypt=true&password=SAVE_PASSWORD_B");
            ES2.Save<List<int>>(me.item_stuff, "item_stuff" + "?encrypt=true&password=SAVE_PASSWORD_B");
            ES2.Save<int>(me.fakeloot, "fakeloot" + "?encrypt=true&password=SAVE_PASSWORD_B");

           ES2.Save<int>(me.inlevel, "inlevel" + "?encrypt=true&password=SAVE_PASSWORD_B");


        
        yield return null;

    }
        

    public string txt_int(float txt)
    {
        float basetxt = txt;
        myNum = new List<string>();
        myNum.Add(string.Empty);
        myNum.Add("K"); // 3
        myNum.Add("M"); // 6
        myNum.Add("B"); // 9
        myNum.Add("T");// 12
        myNum.Add("G"); // 15
        myNum.Add("Q");// 18
        myNum.Add("S"); // 21
        myNum.Add("A"); // 24
        myNum.Add("H"); // 27
        myNum.Add("W"); // 30
        myNum.Add("Z"); // 33
        myNum.Add("E"); // 36
        myNum.Add("D"); // 39

        string stxt = string.Empty;

        int i = 0;
        while ((txt >= 1000))
        {
            {
                i++;
                txt /= 1000;
            }
        }
        if (myNum.Count <= i)
            stxt = "X";
        else
            stxt = myNum[i];

        string value = txt.ToString("n0");//arrondit ou pas
      
        if (txt==0)
            value = "0";

        if (basetxt > 1000)
        {
            if (value.Length == 1) value = txt.ToString("n2");
            if (value.Length == 2) value = txt.ToString("n1");
        }
            return string.Format("{0} {1}", value, stxt);
    }

    public float Calcul(cc stat)
    {
        float res = 0;
        float statut = 1f;
        float basevalue = me.inlevel;
        int i = 0;
        while ((basevalue >= 5))
        {
            i++;
            basevalue /= 5;
        }
        //calcul
        if (stat==cc.Player_life)
        {
            if (me.perso.Count != 0)
            {
                me.life = 100* me.inperso
                +(me.perso[me.inperso].def+1) * 10 + (me.perso[me.inperso].level + 1) * 10
                    +me.def+me.ilvl*100;
                res = life;
            }
        }
        if (stat == cc.Player_dmg)
        {

            if (me.perso.Count > me.inperso)
            {
                statut += (me.perso[me.inperso].level + 1);
                statut += ((me.perso[me.inperso].atk + 1) *10);
            }
                
            statut*= (me.inweapon + 1);
            if (me.weapon.Count > me.inweapon)
            {
            }

            float dmg = me.atk +statut;
            dmg *=(me.inweapon + 1);
            res = dmg;
        }
        if (stat == cc.Boss_atk)
        {
            res = Calcul(cc.Player_life) / Mathf.Clamp((30 - me.inlevel), 10, 40);

        }
        if (stat == cc.Boss_Life)
        {
            int bnum = Mathf.Clamp(me.inlevel, 0, 25);
            res = Calcul(cc.Player_dmg) * UnityEngine.Random.Range((25+ bnum), (50 + bnum));
            res += def;
        }
        if (stat == cc.Bot_life)
        {
                int bnum = (int)UnityEngine.Random.Range(9+basevalue,24+basevalue);
            bnum = Mathf.Clamp(bnum - inweapon,10,50);
            res = Calcul(cc.Player_dmg) *bnum;
        }
        if (stat == cc.Bot_atk)
        {
            res = Calcul(cc.Player_life) / Mathf.Clamp((30 - me.inlevel), 10, 50) ;
            res += 1;
        }
        return res;
    }
}

/*
 * Runs the car shop. On scene start it hides the lock and buy objects of each car whose CarUnlock1
 * to CarUnlock6 flag in PlayerPrefs is 1. Each buy handler checks a stored balance, marks the car
 * unlocked, deducts the price through MenuMgr.instance and saves. Cars one to four are paid in
 * Coins, and cars five and six in Gems. Success and shortage both show a popup, which a delayed
 * Invoke hides 1.5 seconds later by calling one of the small hide methods by name.
 */
using UnityEngine;

public class CarManager : MonoBehaviour {

    //---------Options Car Locks
    public GameObject Car1lock;
    public GameObject Car2lock;
    public GameObject Car3lock;
    public GameObject Car4lock;
    public GameObject Car5lock;
    public GameObject Car6lock;
    //----------------------


    public GameObject Car1buy;
    public GameObject Car2buy;
    public GameObject Car3buy;
    public GameObject Car4buy;
    public GameObject Car5buy;
    public GameObject Car6buy;

    /// <summary>
    /// These popups are shown after a click: Purchased on success, and NoCoin or noGem on a
    /// shortage. Each is hidden again by purchased, nocoin or nogem.
    /// </summary>
    public GameObject Purchased;
    public GameObject NoCoin;
    public GameObject noGem;
	// Use this for initialization
	void Start () {
        //-------------------UI Locks-----------------
        if (PlayerPrefs.GetInt("CarUnlock1") == 1)
        {
            // A missing key reads as 0, so a car stays locked until its purchase writes 1.
            Car1lock.SetActive(false);
            Car1buy.SetActive(false);
        }
        if (PlayerPrefs.GetInt("CarUnlock2") == 1)
        {
            Car2lock.SetActive(false);
            Car2buy.SetActive(false);
        }
        if (PlayerPrefs.GetInt("CarUnlock3") == 1)
        {
            Car3lock.SetActive(false);
            Car3buy.SetActive(false);
        }
        if (PlayerPrefs.GetInt("CarUnlock4") == 1)
        {
            Car4lock.SetActive(false);
            Car4buy.SetActive(false);
        }
        if (PlayerPrefs.GetInt("CarUnlock5") == 1)
        {
            Car5lock.SetActive(false);
            Car5buy.SetActive(false);
        }
        if (PlayerPrefs.GetInt("CarUnlock6") == 1)
        {
            Car6lock.SetActive(false);
            Car6buy.SetActive(false);
        }
        //--------------------UI Lock End--------------
    }

    /// <summary>
    /// Sets the "AddsRemoved" flag that AdsPlugin.ShowAd reads, so interstitials stop.
    /// </summary>
    public void NoAds()
    {
        PlayerPrefs.SetInt("AddsRemoved", 1);
    }

    /// <summary>
    /// The buy handlers call this through Invoke by its string name, so renaming it stops the popup
    /// from closing.
    /// </summary>
    public void purchased()
    {
        Purchased.SetActive(false);
    }
    public void nocoin()
    {
        NoCoin.SetActive(false);
    }


    public void nogem()
    {
        noGem.SetActive(false);
    }

    //------------------------Buy Car------------------- 
    public void CarUnlock1OnClick()
    {

        // The check reads the stored Coins value, but the deduction below works on
        // MenuMgr.instance.Coins and then overwrites the stored value, so both must hold the same
        // balance. For example, with 6000 coins this purchase succeeds and leaves 1000.
        if (PlayerPrefs.GetFloat("Coins") >= 5000)
        {
            Debug.Log("1");
            Car1lock.SetActive(false);
            PlayerPrefs.SetInt("CarUnlock1", 1);
            Car1buy.SetActive(false);
            MenuMgr.instance.Coins = MenuMgr.instance.Coins - 5000;
            PlayerPrefs.SetFloat("Coins", MenuMgr.instance.Coins);
            Purchased.SetActive(true);
            // Invoke's delay runs on scaled time, so the popup stays up longer if Time.timeScale
            // is lowered.
            Invoke("purchased", 1.5f);
            // Save writes the unlock flag and the new balance right away, so the purchase persists
            // even if the app quits before PlayerPrefs saves on its own.
            PlayerPrefs.Save();
        }

        else
        {
            NoCoin.SetActive(true);
            Invoke("nocoin", 1.5f);
        }

    }
    public void CarUnlock2OnClick()
    {
        // This car costs 7000. With the 1000 left from the example above, the check fails and the
        // NoCoin popup appears instead.
        if (PlayerPrefs.GetFloat("Coins") >= 7000)
        {
            Debug.Log("2");
            Car2lock.SetActive(false);
            PlayerPrefs.SetInt("CarUnlock2", 1);
            Car2buy.SetActive(false);
            MenuMgr.instance.Coins = MenuMgr.instance.Coins - 7000;
            PlayerPrefs.SetFloat("Coins", MenuMgr.instance.Coins);
            Purchased.SetActive(true);
            Invoke("purchased", 1.5f);
            PlayerPrefs.Save();
        }
        else
        {
            NoCoin.SetActive(true);
            Invoke("nocoin", 1.5f);
        }
    }
    public void CarUnlock3OnClick()
    {
        if (PlayerPrefs.GetFloat("Coins") >= 10000)
        {
            Debug.Log("3");
            Car3lock.SetActive(false);
            PlayerPrefs.SetInt("CarUnlock3", 1);
            Car3buy.SetActive(false);
            MenuMgr.instance.Coins = MenuMgr.instance.Coins - 10000;
            PlayerPrefs.SetFloat("Coins", MenuMgr.instance.Coins);
            Purchased.SetActive(true);
            Invoke("purchased", 1.5f);
            PlayerPrefs.Save();
        }
        else
        {
            NoCoin.SetActive(true);
            Invoke("nocoin", 1.5f);
        }
    }
    public void CarUnlock4OnClick()
    {
        if (PlayerPrefs.GetFloat("Coins") >= 12000)
        {
            Debug.Log("4");
            Car4lock.SetActive(false);
            PlayerPrefs.SetInt("CarUnlock4", 1);
            Car4buy.SetActive(false);
            MenuMgr.instance.Coins = MenuMgr.instance.Coins - 12000;
            PlayerPrefs.SetFloat("Coins", MenuMgr.instance.Coins);
            Purchased.SetActive(true);
            Invoke("purchased", 1.5f);
            PlayerPrefs.Save();
        }
        else
        {
            NoCoin.SetActive(true);
            Invoke("nocoin", 1.5f);
        }
    }
    public void CarUnlock5OnClick()
    {
        // Gems are stored as an int, unlike Coins, so this path uses GetInt and SetInt. Car five
        // costs 300 and car six costs 500.
        if (PlayerPrefs.GetInt("Gems") >= 300)
        {
            Debug.Log("5");
            Car5lock.SetActive(false);
            PlayerPrefs.SetInt("CarUnlock5", 1);
            Car5buy.SetActive(false);
            MenuMgr.instance.Gems = MenuMgr.instance.Gems - 300;
            PlayerPrefs.SetInt("Gems", MenuMgr.instance.Gems);
            Purchased.SetActive(true);
            Invoke("purchased", 1.5f);
            PlayerPrefs.Save();
        }
        else
        {
            noGem.SetActive(true);
            Invoke("nogem",1.5f);
        }
    }
    public void CarUnlock6OnClick()
    {
        if (PlayerPrefs.GetInt("Gems") >= 500)
        {
            Debug.Log("6");
            Car6lock.SetActive(false);
            PlayerPrefs.SetInt("CarUnlock6", 1);
            Car6buy.SetActive(false);
            MenuMgr.instance.Gems = MenuMgr.instance.Gems - 500;
            PlayerPrefs.SetInt("Gems", MenuMgr.instance.Gems);
            Purchased.SetActive(true);
            Invoke("purchased", 1.5f);
            PlayerPrefs.Save();
        }
        else
        {
            noGem.SetActive(true);
            Invoke("nogem", 1.5f);
        }
    }


    //------------------------Buy Car End-------------------
    // Update is called once per frame
    void Update () {
		
	}
}

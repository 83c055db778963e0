using UnityEngine;
using UnityEngine.UI;

public class LevelMGr : MonoBehaviour
{

    public static LevelMGr instance;



    //displays all the cars
    public GameObject[] Vehicles;

    // Public variables for timer.
    public Text Time1;
    public int displayMinutes, displaySeconds, displayFractionSeconds;
    public int LevelComTime;
    public float RemainingTime = 10;
    public float TotalTime = 10;


    bool result;

    // if the game will start after the countdown.
    public bool start;

    //This image will use for Time dicreasing effect
    public Image fillimage;

    //This Variable define Player
    public GameObject Player;
    public float Distance;
    bool timeUp;

    void OnEnable()
    {
        timeUp = false;
    }

    /// <summary>
    /// Relies on MenuMgr.instance already existing, which the persistent menu object provides.
    /// </summary>
    private void Awake()
    {

        MenuMgr.instance.load.SetActive(false);
        // The saved Car index picks the vehicle; a missing key gives 0, and an index beyond the
        // array throws.
        Vehicles[PlayerPrefs.GetInt("Car")].SetActive(true);
        instance = this;

        // Must run after the vehicle is activated, because the lookup only finds active objects
        // tagged Player.
        Player = GameObject.FindGameObjectWithTag("Player");

    }
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Example: 30 of 60 seconds left fills half the image; it can dip below zero for one frame
        // before failing.
        fillimage.fillAmount = RemainingTime / TotalTime;
        Time1.text = timer_label(RemainingTime);

        if (RemainingTime >= 0)
        {
            // FindObjectOfType searches the scene every frame and assumes exactly one
            // GamOVerTrigger exists.
            if (!FindObjectOfType<GamOVerTrigger>().CompleteLevel)
            {
                RemainingTime -= Time.deltaTime;
            }
            else if(FindObjectOfType<GamOVerTrigger>().CompleteLevel)
            {
                Debug.Log("after complete");
            }
            
        }

        else
        {
            // The timeUp flag makes the failure result fire once instead of every frame after time
            // runs out.
            if (timeUp == false)
            {
                Debug.Log("failed");
                timeUp = true;
                if (RemainingTime <= 0)
                {

                    Result();
                }
            }
        }

    }
        //This funtation will call when we press the pause button
        public void Pause()
    {
        MenuMgr.instance.OnPause();
    }


    private void Result()
    {
        MenuMgr.instance.OnFailed();
    }

    //Timer for our level...
    public string timer_label(float timerCounter)
    {
        //functions for timer countdown effect...............
        displayMinutes = (int)timerCounter / 60;
        displaySeconds = (int)timerCounter % 60;
        // Example: 75.42 gives 01:15:42, with hundredths taken from the fractional part.
        displayFractionSeconds = (int)(timerCounter * 100) % 100;
        // update timer text here, for example:
        return string.Format("{0:00}:{1:00}:{2:00}", displayMinutes, displaySeconds, displayFractionSeconds);
    }






} // end LevelMgr

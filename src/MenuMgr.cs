/*
 * Drives the menu and in-game UI through the shared GuiMGR.Instance.mainstate value: button
 * handlers and the Escape key only change that state, and Update reads it every frame to show the
 * matching panel and hide the others. Settings, selected car, currency and level unlocks are kept
 * in PlayerPrefs. Start restores them into buttons, sliders and fields, and the setting handlers
 * write them back. Level buttons record a zero-based LevelNo before loading a scene, and
 * OnComplete later compares it with the unlock count. Pause, fail and completion freeze the game
 * with Time.timeScale 0, and Home, RestartGame, NextMission and Resume set it back to 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuMgr : MonoBehaviour
{
    /// <summary>
    /// Holds the MenuMgr that ran Awake last; SmoothFollow3 reads SelectCar through it.
    /// </summary>
    public static MenuMgr instance;
    /// <summary>
    /// Zero-based index of the level being played. The PlayLevel methods and NextMission set it,
    /// and OnComplete compares it with UnlockedLevels.
    /// </summary>
    public int LevelNo;
    public float levelTime;
    /// <summary>
    /// A float to match the 'Coins' PlayerPrefs float key; the labels show it floored.
    /// </summary>
    public float Coins;
    public int Gems;
    
    public Text MenuCoins;
    public Text MenuGems;
    public Text CarCoins;
    public Text CarGems;
    public GameObject Menu;
    public GameObject Option;
    public GameObject Complete;
    public GameObject Fail;
    public GameObject Level;
    public GameObject Pause;
    public GameObject Car;
    public GameObject Quit;
    public GameObject Game;
    public GameObject load;

  
    /// <summary>
    /// Read once from the 'Car' key in Start. Carsel and Play write that key but do not update this
    /// field.
    /// </summary>
    public int SelectCar;

    /// <summary>
    /// Control-mode buttons. SteeringSetting stores 'SetCar' 0, ButtonSetting 1 and GayroSetting 2,
    /// and the button of the stored mode is made non-interactable.
    /// </summary>
    public Button steeringsett;
    public Button buttonsett;
    public Button Gyrosett;
    /// <summary>
    /// Quality buttons for stored 'Quality' values 0, 1 and 2, which map to Unity quality levels 2,
    /// 3 and 4.
    /// </summary>
    public Button q1;
    public Button q2;
    public Button q3;
    

    /// <summary>
    /// Gamemusic drives AudioListener.volume, which scales all sound, and BGmusic1 drives
    /// BGaudio.volume; Update copies both every frame.
    /// </summary>
    public Slider Gamemusic;
    public Slider BGmusic1;
    public AudioSource BGaudio;

    /// <summary>
    /// Indexed by car number; Play activates the entry for car 0.
    /// </summary>
    public GameObject[] Panels;
    void Awake()
    {
        // Awake runs before any Start, so scripts reading instance from Start or Update find it
        // set.
        instance = this;

    }

    void Start()
    {
        // Restores the saved quality index 0, 1 or 2: its quality level and which button is
        // disabled. Any other value leaves the level and all three buttons as they were.
        if (PlayerPrefs.GetInt("Quality") == 0) 
    {
        q1.interactable=false;
        q2.interactable = true;
        q3.interactable = true;
        QualitySettings.SetQualityLevel(2, true);
        }

    if(PlayerPrefs.GetInt("Quality") == 1) 
    {
        q1.interactable = true;
        q2.interactable = false;
        q3.interactable = true;
        QualitySettings.SetQualityLevel(3, true);
        }

        if (PlayerPrefs.GetInt("Quality") == 2) 
        {
            q1.interactable = true;
            q2.interactable = true;
            q3.interactable = false;
            QualitySettings.SetQualityLevel(4, true);
        }

        Gamemusic.value = 0.5f;
        // Background volume is stored under 'mu', with full volume (1) as the default on first
        // run.
        BGaudio.volume = PlayerPrefs.GetFloat("mu", 1f);
        // Replaces the 0.5 above with the listener's current volume. Game volume has no saved key,
        // so it is not restored across launches.
        Gamemusic.value = AudioListener.volume;
        BGmusic1.value = BGaudio.volume;

        // Uses the same mapping the three setting handlers write; any other value keeps the
        // interactable states set in the inspector.
        if (PlayerPrefs.GetInt("SetCar") == 2) {
            steeringsett.interactable=true;
            buttonsett.interactable = true;
            Gyrosett.interactable = false;
        }

        if (PlayerPrefs.GetInt("SetCar") == 1)
        {
            steeringsett.interactable = true;
            Gyrosett.interactable = true;
            buttonsett.interactable = false;
        }

        if (PlayerPrefs.GetInt("SetCar") == 0)
        {
            steeringsett.interactable = false;
            Gyrosett.interactable = true;
            buttonsett.interactable = true;
        }

        // Loaded into fields so that OnComplete adds its rewards to the saved totals.
        Coins = PlayerPrefs.GetFloat("Coins", 0);
        Gems = PlayerPrefs.GetInt("Gems", 0);

        SelectCar = PlayerPrefs.GetInt("Car", 0);

        

    }
    void OnEnable()
    {
        // OnEnable runs before Start on the first enable and again on each re-enable, resetting
        // the game-volume slider to half; Update then pushes that value to AudioListener.volume.
        Gamemusic.value = 0.5f;
    }

    public void MoreGames()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Studio");

    }
    public void QuitPanel()
    {
        // After the ad, the state switch makes Update show the Quit panel over the menu on the
        // next frame.
        AdsPlugin.Instance.ShowAd();
        GuiMGR.Instance.mainstate = GuiMGR.MainStates.QUIT;
    }
    public void QuitYes()
    {
        Application.Quit();
    }
    public void QuitNo()
    {
        // Quit is hidden directly because Update's MENU refresh only runs while Menu is inactive.
        Quit.SetActive(false);
        GuiMGR.Instance.mainstate = GuiMGR.MainStates.MENU;
    }


    public void settingBack()
    {
        PlayerPrefs.SetFloat("mu", BGaudio.volume);
        GuiMGR.Instance.mainstate = GuiMGR.MainStates.MENU;
    }

    public void Share()
    {
        SocialNetworks.ShareURL(" City Real Drift Racing Simulator ", "https://play.google.com/store/apps/details?id=com.example.placeholder");
    }
    public void SetTrue(GameObject target)
    {
        target.SetActive(true);
    }
    public void SetFalse(GameObject target)
    {
        target.SetActive(false);
    }

    public void Play()
    {
        GuiMGR.Instance.mainstate = GuiMGR.MainStates.WEAPONS;
      
        // Resets the chosen car to 0 on every entry to car selection and then opens that car's
        // panel, so the index read back is always 0.
        PlayerPrefs.SetInt("Car", 0);
        Panels[PlayerPrefs.GetInt("Car")].SetActive(true);
            
    }


    public void Setting()
    {
        AdsPlugin.Instance.ShowAd();
        GuiMGR.Instance.mainstate = GuiMGR.MainStates.OPTIONS;
    }

    public void Levels()
    {
 
        GuiMGR.Instance.mainstate = GuiMGR.MainStates.LEVELS;
    }

    public void LevelBack()
    {

        AdsPlugin.Instance.ShowAd();
        GuiMGR.Instance.mainstate = GuiMGR.MainStates.WEAPONS;
    }

    public void Home()
    {
        // Restarts the menu music that PlayLevel and Resume pause, and undoes the timeScale 0 left
        // by pause, fail or complete.
        BGaudio.Play();
        Time.timeScale = 1;
        // Update's MENU branch leaves Fail untouched, so a visible fail panel has to be hidden
        // here.
        Fail.SetActive(false);
        // LoadScene completes on a later frame, so the state assignment below still runs first.
        SceneManager.LoadScene("Menu");
        GuiMGR.Instance.mainstate = GuiMGR.MainStates.MENU;
    }

    public void Carsel(int car)
    {
        // SmoothFollow3 reads this key each frame, so its camera target and spotlight follow the
        // new car on its next Update.
        PlayerPrefs.SetInt("Car", car);
    }

    public void RestartGame()
    {
        Time.timeScale = 1;

        // Reloading by build index lets every level restart through the same call.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        GuiMGR.Instance.mainstate = GuiMGR.MainStates.GAME;

    }

    public void NextMission()
    {
        Time.timeScale = 1;
        // Assumes the next mission is the next scene in the build order. On the last scene the
        // index is out of range. Level N has build index N, and LevelNo of level N+1 is N.
        LevelNo = SceneManager.GetActiveScene().buildIndex;
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex+1);
        GuiMGR.Instance.mainstate = GuiMGR.MainStates.GAME;
    }



    public void PlayLevel1()
    {
        BGaudio.Pause();
        // Each PlayLevelN pauses the menu music, stores LevelNo = N - 1, enters GAME, loads scene
        // 'LevelN' and shows the loading panel. For example, PlayLevel5 sets LevelNo to 4.
        LevelNo = 0;
        GuiMGR.Instance.mainstate = GuiMGR.MainStates.GAME;
        SceneManager.LoadScene("Level1");
        load.SetActive(true);

    }

    public void PlayLevel2()
    {
        BGaudio.Pause();
        LevelNo = 1;
        GuiMGR.Instance.mainstate = GuiMGR.MainStates.GAME;
        SceneManager.LoadScene("Level2");
        load.SetActive(true);
    }
    public void PlayLevel3()
    {
        BGaudio.Pause();
        LevelNo = 2;
        GuiMGR.Instance.mainstate = GuiMGR.MainStates.GAME;
        SceneManager.LoadScene("Level3");
        load.SetActive(true);
    }

    public void PlayLevel4()
    {
        BGaudio.Pause();
        LevelNo = 3;
        GuiMGR.Instance.mainstate = GuiMGR.MainStates.GAME;
        SceneManager.LoadScene("Level4");
        load.SetActive(true);
    }

    public void PlayLevel5()
    {
        BGaudio.Pause();
        LevelNo = 4;
        GuiMGR.Instance.mainstate = GuiMGR.MainStates.GAME;
        SceneManager.LoadScene("Level5");
        load.SetActive(true);
    }

    public void PlayLevel6()
    {
        BGaudio.Pause();
        LevelNo = 5;
        GuiMGR.Instance.mainstate = GuiMGR.MainStates.GAME;
        SceneManager.LoadScene("Level6");
        load.SetActive(true);
    }

    public void PlayLevel7()
    {
        BGaudio.Pause();
        LevelNo = 6;
        GuiMGR.Instance.mainstate = GuiMGR.MainStates.GAME;
        SceneManager.LoadScene("Level7");
        load.SetActive(true);
    }

    public void PlayLevel8()
    {
        BGaudio.Pause();
        LevelNo = 7;
        GuiMGR.Instance.mainstate = GuiMGR.MainStates.GAME;
        SceneManager.LoadScene("Level8");
        load.SetActive(true);
    }

    public void PlayLevel9()
    {
        BGaudio.Pause();
        LevelNo = 8;
        GuiMGR.Instance.mainstate = GuiMGR.MainStates.GAME;
        SceneManager.LoadScene("Level9");
        load.SetActive(true);
    }

    public void PlayLevel10()
    {
        BGaudio.Pause();
        LevelNo = 9;
        GuiMGR.Instance.mainstate = GuiMGR.MainStates.GAME;
        SceneManager.LoadScene("Level10");
        load.SetActive(true);
    }

    public void PlayLevel11()
    {
        BGaudio.Pause();
        LevelNo = 10;
        GuiMGR.Instance.mainstate = GuiMGR.MainStates.GAME;
        SceneManager.LoadScene("Level11");
        load.SetActive(true);
    }

    public void PlayLevel12()
    {
        BGaudio.Pause();
        LevelNo = 11;
        GuiMGR.Instance.mainstate = GuiMGR.MainStates.GAME;
        SceneManager.LoadScene("Level12");
        load.SetActive(true);
    }

    public void PlayLevel13()
    {
        BGaudio.Pause();
        LevelNo = 12;
        GuiMGR.Instance.mainstate = GuiMGR.MainStates.GAME;
        SceneManager.LoadScene("Level13");
        load.SetActive(true);
    }

    public void PlayLevel14()
    {
        BGaudio.Pause();
        LevelNo = 13;
        GuiMGR.Instance.mainstate = GuiMGR.MainStates.GAME;
        SceneManager.LoadScene("Level14");
        load.SetActive(true);
    }

    public void PlayLevel15()
    {
        BGaudio.Pause();
        LevelNo = 14;
        GuiMGR.Instance.mainstate = GuiMGR.MainStates.GAME;
        SceneManager.LoadScene("Level15");
        load.SetActive(true);
    }

    public void OnPause()
    {
        // Music plays while paused, and Resume pauses it again.
        BGaudio.Play();
        
        AdsPlugin.Instance.ShowAd();
        // Freezes physics and deltaTime-driven motion, while Update keeps running and reading
        // input.
        Time.timeScale = 0;
        GuiMGR.Instance.mainstate = GuiMGR.MainStates.PAUSE;
    }

    public void Resume()
    {
        BGaudio.Pause();
        Time.timeScale = 1;
        GuiMGR.Instance.mainstate = GuiMGR.MainStates.GAME;
    }

    public void GayroSetting()
    {
        AdsPlugin.Instance.ShowAd();
        // Persists mode 2 and disables this mode's own button, matching what Start restores.
        PlayerPrefs.SetInt("SetCar", 2);
       steeringsett.interactable = true;
       buttonsett.interactable = true;
     
       Gyrosett.interactable = false;
    }
    public void ButtonSetting()
    {
        PlayerPrefs.SetInt("SetCar", 1);
        steeringsett.interactable = true;
        Gyrosett.interactable = true;
        buttonsett.interactable = false;
    }
    public void SteeringSetting()
    {
        PlayerPrefs.SetInt("SetCar", 0);
        steeringsett.interactable = false;
     
        Gyrosett.interactable = true;
        buttonsett.interactable = true;
    }
    public void Qualitylow()
    {
        AdsPlugin.Instance.ShowAd();
        // Stored as 0 and applied as Unity quality level 2; the true argument applies expensive
        // changes immediately.
        PlayerPrefs.SetInt("Quality",0);
        q1.interactable = false;
        q2.interactable = true;
        q3.interactable = true;
        QualitySettings.SetQualityLevel(2, true);
    }
    public void Qualitymedium()
    {
        PlayerPrefs.SetInt("Quality", 1);
        q1.interactable = true;
        q2.interactable = false;
        q3.interactable = true;
        QualitySettings.SetQualityLevel(3, true);

    }
    public void Qualityhigh()
    {
        PlayerPrefs.SetInt("Quality", 2);
        q1.interactable = true;
        q2.interactable = true;
        q3.interactable = false;
        QualitySettings.SetQualityLevel(4, true);
    }

    public void OnComplete()
    {

        AdsPlugin.Instance.ShowAd();
        Time.timeScale = 0;

        // UnlockedLevels counts unlocked levels and defaults to 1. Only finishing the highest
        // unlocked level adds another: with 3 unlocked, LevelNo 2 gives 2 >= 2 and raises the
        // count to 4, while replaying LevelNo 0 leaves it at 3.
        if (LevelNo >= PlayerPrefs.GetInt("UnlockedLevels",1)-1)
            {
            Debug.Log(PlayerPrefs.GetInt("UnlockedLevels"));
            PlayerPrefs.SetInt("UnlockedLevels", PlayerPrefs.GetInt("UnlockedLevels", 1) + 1);
            Debug.Log(PlayerPrefs.GetInt("UnlockedLevels"));
        }

        // Rewards are given on every completion, replays included, and saved at once.
        Gems = Gems + 100;
        PlayerPrefs.SetInt("Gems", Gems);
        Coins = Coins + 1000;
        PlayerPrefs.SetFloat("Coins", Coins);
        GuiMGR.Instance.mainstate = GuiMGR.MainStates.MISSIONCOMPLETE;
            
        
    }
    public void OnFailed()
    {
        AdsPlugin.Instance.ShowAd();
        Time.timeScale = 0;
        GuiMGR.Instance.mainstate = GuiMGR.MainStates.GAMEOVER;
        // Update's GAMEOVER branch sets these panels too, but setting them here swaps them in this
        // frame.
        Fail.SetActive(true);
        Game.SetActive(false);
    }


    // Update is called once per frame
    void Update()
    {
        // The sliders set the volume every frame. Background volume is also saved and flushed to
        // disk every frame.
        AudioListener.volume = Gamemusic.value;
       BGaudio.volume = BGmusic1.value;
        PlayerPrefs.SetFloat("mu", BGaudio.volume);
        PlayerPrefs.Save();
      
        // The labels read PlayerPrefs rather than the Coins and Gems fields. Coins are floored to
        // a whole number, so 1234.7 shows ':1234'.
        MenuGems.text = ""+PlayerPrefs.GetInt("Gems");
        MenuCoins.text = ":" + (int)Mathf.Floor(PlayerPrefs.GetFloat("Coins"));
        CarGems.text = "" + PlayerPrefs.GetInt("Gems");
        CarCoins.text = ":" + (int)Mathf.Floor(PlayerPrefs.GetFloat("Coins"));

        // The Delete key wipes every saved setting, currency total and unlock.
        if (Input.GetKeyUp(KeyCode.Delete))
        {
            PlayerPrefs.DeleteAll();
            PlayerPrefs.Save();
            Debug.Log("Cleared");
        }
      

        // The else-if chain makes at most one Escape transition per frame. PAUSE, GAMEOVER,
        // MISSIONCOMPLETE, WEAPONS and LEVELS ignore Escape.
        if (Input.GetKeyDown(KeyCode.Escape) && GuiMGR.Instance.mainstate == GuiMGR.MainStates.MENU)
        {
            GuiMGR.Instance.mainstate = GuiMGR.MainStates.QUIT;
        }
        else if (Input.GetKeyDown(KeyCode.Escape) && GuiMGR.Instance.mainstate == GuiMGR.MainStates.QUIT)
        {
            // Menu stays active under the quit dialog, so the MENU branch below would not hide it.
            Quit.SetActive(false);
            GuiMGR.Instance.mainstate = GuiMGR.MainStates.MENU;
        }
        
        else if (Input.GetKeyDown(KeyCode.Escape) && GuiMGR.Instance.mainstate == GuiMGR.MainStates.GAME)
        {
            Debug.Log("ingame");
            // OnPause sets PAUSE again, shows an ad and freezes time.
            GuiMGR.Instance.mainstate = GuiMGR.MainStates.PAUSE;
            OnPause();
        }
        else if (Input.GetKeyDown(KeyCode.Escape) && GuiMGR.Instance.mainstate == GuiMGR.MainStates.OPTIONS)
        {
            GuiMGR.Instance.mainstate = GuiMGR.MainStates.MENU;
        }
        else if (Input.GetKeyDown(KeyCode.Escape) && GuiMGR.Instance.mainstate == GuiMGR.MainStates.LOAD)
        {
            GuiMGR.Instance.mainstate = GuiMGR.MainStates.MENU;
        }


        // Most branches run only while their target panel is inactive, so they rearrange the
        // panels once on entering a state. PAUSE and GAMEOVER have no such guard and reapply their
        // layout every frame.
        if (GuiMGR.Instance.mainstate == GuiMGR.MainStates.MENU && !Menu.activeSelf)
        {
      
            Game.SetActive(false);
            Menu.SetActive(true);
            Car.SetActive(false);
            Pause.SetActive(false);
            Complete.SetActive(false);
            Game.SetActive(false);
            Option.SetActive(false);
            Level.SetActive(false);
            Quit.SetActive(false);
        }
        else if (GuiMGR.Instance.mainstate == GuiMGR.MainStates.GAME && !Game.activeSelf)
        {
  
            Game.SetActive(true);
            Menu.SetActive(false);
            Pause.SetActive(false);
            Complete.SetActive(false);
            Fail.SetActive(false);
            Car.SetActive(false);
            Option.SetActive(false);
            Level.SetActive(false);
            Quit.SetActive(false);
        }
        else if (GuiMGR.Instance.mainstate == GuiMGR.MainStates.PAUSE)
        {
            Game.SetActive(false);
            Menu.SetActive(false);
            Pause.SetActive(true);
            Complete.SetActive(false);
            Fail.SetActive(false);
            Car.SetActive(false);
            Option.SetActive(false);
            Level.SetActive(false);
            Quit.SetActive(false);
        }
        else if (GuiMGR.Instance.mainstate == GuiMGR.MainStates.GAMEOVER)
        {
            Fail.SetActive(true);
            Game.SetActive(false);
            Menu.SetActive(false);
            Pause.SetActive(false);
            Complete.SetActive(false);
            Car.SetActive(false);
            Option.SetActive(false);
            Level.SetActive(false);
            Quit.SetActive(false);
        }
        else if (GuiMGR.Instance.mainstate == GuiMGR.MainStates.MISSIONCOMPLETE && !Complete.activeSelf)
        {
       
            Game.SetActive(false);
            Menu.SetActive(false);
            Complete.SetActive(true);
            Pause.SetActive(false);
            Fail.SetActive(false);
            Option.SetActive(false);
            Car.SetActive(false);
            Level.SetActive(false);
            Quit.SetActive(false);
        }
        else if (GuiMGR.Instance.mainstate == GuiMGR.MainStates.OPTIONS && !Option.activeSelf)
        {
         
            Game.SetActive(false);
            Menu.SetActive(false);
            Pause.SetActive(false);
            Complete.SetActive(false);
            Fail.SetActive(false);
            Option.SetActive(true);
            Car.SetActive(false);
            Level.SetActive(false);
            Quit.SetActive(false);
        }

        else if (GuiMGR.Instance.mainstate == GuiMGR.MainStates.WEAPONS && !Car.activeSelf)
        {
            Game.SetActive(false);
            Menu.SetActive(false);
            Pause.SetActive(false);
            Complete.SetActive(false);
            Fail.SetActive(false);
            Car.SetActive(true);
            Option.SetActive(false);
            Quit.SetActive(false);
            Level.SetActive(false);

        }
        else if (GuiMGR.Instance.mainstate == GuiMGR.MainStates.LEVELS && !Level.activeSelf)
        {
            Game.SetActive(false);
            Menu.SetActive(false);
            Pause.SetActive(false);
            Complete.SetActive(false);
            Fail.SetActive(false);
            Car.SetActive(false);
            Level.SetActive(true);
            Option.SetActive(false);
            Quit.SetActive(false);

        }
        else if (GuiMGR.Instance.mainstate == GuiMGR.MainStates.QUIT && !Quit.activeSelf)
        {

            // Menu stays on behind the quit dialog. The guard checks Quit rather than Menu,
            // because Menu may already be showing.
            Game.SetActive(false);
            Menu.SetActive(true);
            Pause.SetActive(false);
            Complete.SetActive(false);
            Fail.SetActive(false);
            Option.SetActive(false);
            Car.SetActive(false);
            Level.SetActive(false);
            Quit.SetActive(true);
        }



    }
}

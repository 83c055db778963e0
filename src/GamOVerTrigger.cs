using UnityEngine;
using UnityEngine.UI;

/*
•	GamOVerTrigger.cs: This script handles the trigger event when our player vehicle reaches the end of the level
*/

public class GamOVerTrigger : MonoBehaviour
{
    Material mat;

    public bool CompleteLevel;
    public float LevelComplete;
    public GameObject LevelObjective;
    private void Awake()
    {
       

    }
    // Use this for initialization
    void Start()
    {
        CompleteLevel = false;
    }


    /// <summary>
    /// Shows the objective marker whenever the drift score has reached the target, and hides it
    /// again if the score drops.
    /// </summary>
    void Update()
    {
        if (DriftManager.instance.totalDriftScore >= LevelComplete)
        {
            LevelObjective.SetActive(true);
        }
        else
        {
            LevelObjective.SetActive(false);
        }
    }

    private void OnTriggerEnter(Collider COL)
    {
        if (COL.gameObject.tag == "Player" && !CompleteLevel)
          
        {

            // Read every frame by LevelMGr to stop the countdown once the finish is reached; the
            // check above makes a second entry pay nothing and show no second result.
            CompleteLevel = true;
            // Drift score is paid out as coins whether the level is won or failed.
            MenuMgr.instance.Coins = MenuMgr.instance.Coins + DriftManager.instance.totalDriftScore;
            PlayerPrefs.SetFloat("Coins", MenuMgr.instance.Coins);
            // Slow motion at 0.2 also slows Invoke, so the 0.5 second delay lasts about 2.5 real
            // seconds.
            Time.timeScale = 0.2f;
            if (DriftManager.instance.totalDriftScore >= LevelComplete)
            {
                Invoke("Complete", 0.5f);
            }
            else
            {
                Invoke("Failed",0.5f);
            }
            print(DriftManager.instance.totalDriftScore);
        }
    }

    public void Complete()
    {
        // Restores normal speed before the result screen, otherwise the game stays at 0.2.
        Time.timeScale = 1;
        Debug.Log("Complete");
        MenuMgr.instance.OnComplete();

    }
    public void Failed()
    {
        Time.timeScale = 1;
        Debug.Log("fail");
        MenuMgr.instance.OnFailed();
    }

    public void colorChange(Color col)
    {
       



    }
}

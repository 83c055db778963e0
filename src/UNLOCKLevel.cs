using UnityEngine;

public class UNLOCKLevel : MonoBehaviour
{

    private static UNLOCKLevel instance;
    public GameObject[] LockedIMages;
    public GameObject[] CompleteImages;
    public GameObject lvl1;


    // Start is called before the first frame update
    void Start()
    {

    }

    void Awake()
    {
        instance = this;
    }

    // Update is called once per frame
    void Update()
    {
        // Checked every frame so the screen tracks saved progress. The default of 1 keeps level
        // one open on a fresh save; for example, a value of 3 hides padlocks 0 to 2. Finishing the
        // last level counts one past the padlocks, so the loop stops at the last one.
        for (int i = 0; i < PlayerPrefs.GetInt("UnlockedLevels", 1) && i < LockedIMages.Length; i++) //1 = numero de fases desbloqueados
        {
            LockedIMages[i].SetActive(false);
        }

        // Unlocking level N+1 marks level N done, so a value of 2 shows CompleteImages[0].
        if (PlayerPrefs.GetInt("UnlockedLevels") >= 2)
        {
            CompleteImages[0].SetActive(true);

        }

        if (PlayerPrefs.GetInt("UnlockedLevels") >= 3)
        {
            CompleteImages[1].SetActive(true);

        }

        if (PlayerPrefs.GetInt("UnlockedLevels") >= 4)
        {
            CompleteImages[2].SetActive(true);

        }

        if (PlayerPrefs.GetInt("UnlockedLevels") >= 5)
        {
            CompleteImages[3].SetActive(true);

        }
        if (PlayerPrefs.GetInt("UnlockedLevels") >= 6)
        {
            CompleteImages[4].SetActive(true);

        }

        if (PlayerPrefs.GetInt("UnlockedLevels") >= 7)
        {
            CompleteImages[5].SetActive(true);

        }

        if (PlayerPrefs.GetInt("UnlockedLevels") >= 8)
        {
            CompleteImages[6].SetActive(true);

        }

        if (PlayerPrefs.GetInt("UnlockedLevels") >= 9)
        {
            CompleteImages[7].SetActive(true);

        }

        if (PlayerPrefs.GetInt("UnlockedLevels") >= 10)
        {
            CompleteImages[8].SetActive(true);

        }
        if (PlayerPrefs.GetInt("UnlockedLevels") >= 11)
        {
            CompleteImages[9].SetActive(true);

        }

        // This wipes every saved key, not only progress, and padlocks already hidden stay hidden.
        if (Input.GetKeyUp(KeyCode.Delete))
        {
            PlayerPrefs.DeleteAll();
            PlayerPrefs.Save();
            Debug.Log("Cleared");
        }

    }
}

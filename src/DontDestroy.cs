using UnityEngine;
using UnityEngine.UI;

public class DontDestroy : MonoBehaviour
{

    private void Awake()
    {
        // Any second copy arriving with a reloaded scene destroys itself, leaving the first one as
        // the only survivor.
        if (FindObjectsOfType<DontDestroy>().Length > 1)
        {
            Destroy(gameObject);
        }
        else
        {
            DontDestroyOnLoad(this);
        }
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}

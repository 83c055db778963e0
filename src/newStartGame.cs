/*
 * A trigger that sets LevelMGr.instance.start to true whenever a collider tagged 'Car' enters it.
 */
using UnityEngine;

public class newStartGame : MonoBehaviour
{
    void Start()
    {
        
    }

    private void OnTriggerEnter(Collider COL)
    {
        if (COL.gameObject.tag == "Car")
        {
            Debug.Log("Here");
            LevelMGr.instance.start = true;
        }
            
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}

using UnityEngine;
using UnityEngine.UI;

//This script rotates the car continuously

public class CarRotation : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

        //For Rotation We use Transform.Rotate Function here we pass the x , y , z value as '0,0.7,0' and Space.Self rotates around the object's own axes
        transform.Rotate(0, 0.7f, 0, Space.Self);
    }
}

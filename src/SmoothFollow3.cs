/*
 * Moves this camera smoothly toward a point above and behind, or in front of, a target and turns
 * it to face that target. Every frame it reads the saved 'Car' index, records it as CarID and
 * lights the matching one of seven spotlights. In the WEAPONS state the target is that car from
 * target_cars; in every other state it is TargetSEC. Movement and turning are scaled by
 * Time.deltaTime, so they stop while Time.timeScale is 0.
 */
using UnityEngine;

public class SmoothFollow3 : MonoBehaviour {

	public static SmoothFollow3 instance;
	public Transform target;
	public Transform[] target_cars;
	public GameObject[] Spotlights;
	public int CarID;
	public Transform TargetSEC;
	/// <summary>
	/// distance and height are in the target's local units. The damping values scale Time.deltaTime
	/// into a per-frame interpolation fraction.
	/// </summary>
	public float distance = 3.0f;
	public float height = 3.0f;
	public float damping = 5.0f;
	public bool smoothRotation = true;
	public bool followBehind = true;
	public float rotationDamping = 10.0f;

	private void Awake()
	{
		instance = this;
	}

	void Update()
	{
		// Spotlight selection runs only while MenuMgr's SelectCar indexes target_cars. A 'Car'
		// value outside 0 to 6 leaves CarID and the spotlights as they were, and Spotlights must
		// hold at least seven entries.
		if (MenuMgr.instance.SelectCar<=target_cars.Length-1)
		{
			if (
				PlayerPrefs.GetInt("Car") == 0)
			{
				CarID = 0;
				Spotlights[0].SetActive(true);
				Spotlights[1].SetActive(false);
				Spotlights[2].SetActive(false);
				Spotlights[3].SetActive(false);
				Spotlights[4].SetActive(false);
				Spotlights[5].SetActive(false);
				Spotlights[6].SetActive(false);
			}
			else if (PlayerPrefs.GetInt("Car") == 1)
			{
				CarID = 1;
				Spotlights[0].SetActive(false);
				Spotlights[1].SetActive(true);
				Spotlights[2].SetActive(false);
				Spotlights[3].SetActive(false);
				Spotlights[4].SetActive(false);
				Spotlights[5].SetActive(false);
				Spotlights[6].SetActive(false);
			}
			else if (PlayerPrefs.GetInt("Car") == 2)
			{
				CarID = 2;
				Spotlights[0].SetActive(false);
				Spotlights[1].SetActive(false);
				Spotlights[2].SetActive(true);
				Spotlights[3].SetActive(false);
				Spotlights[4].SetActive(false);
				Spotlights[5].SetActive(false);
				Spotlights[6].SetActive(false);
			}
			else if (PlayerPrefs.GetInt("Car") == 3)
			{
				CarID = 3;
				Spotlights[0].SetActive(false);
				Spotlights[1].SetActive(false);
				Spotlights[2].SetActive(false);
				Spotlights[3].SetActive(true);
				Spotlights[4].SetActive(false);
				Spotlights[5].SetActive(false);
				Spotlights[6].SetActive(false);
			}
			else if (PlayerPrefs.GetInt("Car") == 4)
			{
				CarID = 4;
				Spotlights[0].SetActive(false);
				Spotlights[1].SetActive(false);
				Spotlights[2].SetActive(false);
				Spotlights[3].SetActive(false);
				Spotlights[4].SetActive(true);
				Spotlights[5].SetActive(false);
				Spotlights[6].SetActive(false);
			}
			else if (PlayerPrefs.GetInt("Car") == 5)
			{
				CarID = 5;
				Spotlights[0].SetActive(false);
				Spotlights[1].SetActive(false);
				Spotlights[2].SetActive(false);
				Spotlights[3].SetActive(false);
				Spotlights[4].SetActive(false);
				Spotlights[5].SetActive(true);
				Spotlights[6].SetActive(false);
			}
			else if (PlayerPrefs.GetInt("Car") == 6)
			{
				CarID = 6;
				Spotlights[0].SetActive(false);
				Spotlights[1].SetActive(false);
				Spotlights[2].SetActive(false);
				Spotlights[3].SetActive(false);
				Spotlights[4].SetActive(false);
				Spotlights[5].SetActive(false);
				Spotlights[6].SetActive(true);
			}
		}

		if (GuiMGR.Instance.mainstate == GuiMGR.MainStates.WEAPONS)
		{
			

			// target_cars needs an entry at CarID.
			target = target_cars[CarID];
           
		}
		else
		{
			target = TargetSEC.transform;
		}
		
		Vector3 wantedPosition;
		// TransformPoint expresses the offset in the target's space, so the camera sits height up
		// and distance along the target's own back or forward axis and turns with it.
		if(followBehind)
			wantedPosition = target.TransformPoint(0, height, -distance);
		else
			wantedPosition = target.TransformPoint(0, height, distance);
	
		// Lerp covers deltaTime * damping of the remaining gap each frame: at 60 fps with damping
		// 5 that is about 0.083. A factor of 1 or more snaps straight to the wanted position.
		transform.position = Vector3.Lerp (transform.position, wantedPosition, Time.deltaTime * damping);
		
		if (smoothRotation) 
		{
			// Passing the target's up vector makes the camera bank with the target. With
			// rotationDamping 10 at 60 fps, it turns about a sixth of the way each frame.
			Quaternion wantedRotation = Quaternion.LookRotation(target.position - transform.position, 
                                                                target.up);
			transform.rotation = Quaternion.Slerp (transform.rotation, wantedRotation, Time.deltaTime * rotationDamping);
		}
		else transform.LookAt (target, target.up);
	}
}

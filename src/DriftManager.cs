using UnityEngine;

/// <summary>
/// Scores drifting: while the player's car slides, its heading turned from its direction of travel,
/// the score grows with that angle and the speed. GamOVerTrigger reads totalDriftScore.
/// </summary>
public class DriftManager : MonoBehaviour
{
    public static DriftManager instance;
    public float totalDriftScore;
    // Below these the car counts as standing or driving straight.
    const float minSpeed = 3;
    const float minAngle = 5;

    Vector3 lastPosition;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        lastPosition = LevelMGr.instance.Player.transform.position;
    }

    void Update()
    {
        Transform car = LevelMGr.instance.Player.transform;
        Vector3 moved = car.position - lastPosition;
        lastPosition = car.position;
        if (Time.deltaTime <= 0)
        {
            return;
        }

        float speed = moved.magnitude / Time.deltaTime;
        float angle = Vector3.Angle(car.forward, moved);
        if (speed > minSpeed && angle > minAngle)
        {
            totalDriftScore += angle * speed * Time.deltaTime;
        }
    }
}

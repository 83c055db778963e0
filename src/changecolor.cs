/*
 * Tints a checkpoint red while the player is more than 50 units away and green within 50. When the
 * player enters its trigger, it activates the Next object and deactivates itself, so checkpoints
 * chain one after another.
 */
using UnityEngine;

public class changecolor : MonoBehaviour
{

    // Use this for initialization
    public float Distance;
    public MeshRenderer CGcolorRender;
    public GameObject Next;
    void Start()
    {

    }

    private void OnTriggerEnter(Collider COL)
    {
        if (COL.gameObject.tag == "Player")
        {
            Next.SetActive(true);
            gameObject.SetActive(false);
        }
    }
    // Update is called once per frame
    void Update()
    {
        // This depends on LevelMGr.instance having found the Player in its Awake. A distance of
        // exactly 50 counts as near and turns green.
        Distance = Vector3.Distance(gameObject.transform.position, LevelMGr.instance.Player.transform.position);
        if (Distance > 50)
        {
            CGcolorRender.material.SetColor("_TintColor", Color.red);
        }
        else
        {
            CGcolorRender.material.SetColor("_TintColor", Color.green);
        }
    }
}

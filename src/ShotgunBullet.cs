using UnityEngine;

/// <summary>
/// Self-moving pellet that disappears after life seconds.
/// </summary>
public class ShotgunBullet : MonoBehaviour
{
    private float KillTime;
    public float speed = 2f;
    public float life = 2;
    public int damage = 5;

    // Use this for initialization
    void Start()
    {
        //set lifespan of the bullet
        KillTime = Time.time + life;
    }

    // Update is called once per frame
    void Update()
    {
        //destroy bullet is time has elapsed
        if (KillTime <= Time.time)
        {
            //if this time elapses, then the bullet hit nothing and the player missed
            Destroy(gameObject);
        }


        //move the bullet forward
        float moveAmount = speed * Time.deltaTime;
        // Movement is frame-time scaled, so speed is units per second.
        transform.Translate(Vector3.forward * moveAmount);
    }
}

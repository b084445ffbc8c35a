/*
 * Moves an object along x at carSpeed units per second, leftward if it starts at positive x and
 * rightward otherwise, and destroys it past x 10 going right or -12 going left.
 */
using UnityEngine;

public class CarMovementManager : MonoBehaviour
{

    public float carSpeed;
    private float direction = 1;
    
    // Use this for initialization
    void Start()
    {
        if (transform.position.x > 0)
        {
            direction = -1;
        }
    }

    // Update is called once per frame
    void Update()
    {
        transform.position += new Vector3(direction, 0, 0) * carSpeed * Time.deltaTime;
        if (direction == 1&& transform.position.x>10)
        {
            Object.Destroy(gameObject);
        }
        if (direction == -1 && transform.position.x < -12)
        {
            Object.Destroy(gameObject);
        }
    }
}

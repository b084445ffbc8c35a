using UnityEngine;

[RequireComponent(typeof (LineRenderer))]
public class DrawCircle : MonoBehaviour
{
    public float size;
    public int percent;
    public Vector2 draw2D;

    LineRenderer circle;

    const int NUM_COOLDOWN_QUADS = 24;

    int coolDownIndex;

    void Awake()
    {
        circle = GetComponent <LineRenderer>();
    }

    void Update()
    {
        // Percent is an int from 0 to 100, so the circle only moves in whole-percent steps.
        Draw(new Vector2(draw2D.x, draw2D.y), size, percent / 100f);
    }

    /// <summary>
    /// Each vertex is 15 degrees apart, so 24 steps cover a full circle. Example: 50% gives
    /// (int)(0.5*24)+1 = 13 vertices, a half circle starting at the top.
    /// </summary>
    void Draw(Vector2 centre, float radius, float percentage)
    {
        // The +1 keeps at least one vertex at 0%, and at 100% gives 25 vertices so the last one
        // closes the loop.
        coolDownIndex = (int) (percentage * NUM_COOLDOWN_QUADS) + 1;
        circle.SetVertexCount(coolDownIndex);

        float theta;

        // create the line renderer positions which will draw a circle
        for(int i=0; i<coolDownIndex; i++)
        {
            // start at 90DEGREES (in radians first, so thats 90 times DEG2RAD, which is 0.0174532925F)
            theta = i * 15 * Mathf.Deg2Rad + Mathf.PI/2f;
            circle.SetPosition(i, new Vector3(centre.x + radius * Mathf.Cos(theta), centre.y + radius * Mathf.Sin(theta), 0));
        }
    }
}

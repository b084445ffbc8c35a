using UnityEngine;

/// <summary>
/// One enemy entry in a formation; level applies only when randomLevel is false, and location is
/// bounded by min/max.
/// </summary>
[System.Serializable]
public class WaveMember {
    public GameObject Enemy;
    public string enemyType;
    public int level = 1; //only applies when random level/enemies flags are false
    public bool randomLevel; //if true, gets a random level based on limitation on Wave Member (required) and I don't have to change the 1000s of objects
    public int minLocation;
    public int maxLocation = 7;
    public float spawnTimeOffset;
}

using UnityEngine;

public class EnvironmentManager : MonoBehaviour {

    //Array of different cars needed because of car dust tracks has to be in the prefab
    //The three cars should be in the same arrangement in the array
    public GameObject[] carPrefabs;
    public Transform[] carStartingTransforms;
    public float carFrequency;
    public float minCarSpeed;
    public float maxCarSpeed;
    public float timeBetweenCars;

    private float timeSinceLastCar;

    //variables to change the sound the cars make
    public AudioClip[] carSounds;
    public float[] carSoundsVolume;


    void OnDestroy()
    {
        //clear the references before the instance gets destroyed
        //for performance, but probably not needed
        for (int i = 0; i < carSounds.Length; i++)
        {
            carSounds[i] = null;
        }
        for (int i = 0; i < carPrefabs.Length; i++)
        {
            carPrefabs[i] = null;
        }
    }

    /// <summary>
    /// Spawns a background car at random intervals, with at least timeBetweenCars seconds between
    /// cars.
    /// </summary>
    void Update()
    {
        //get the time since the last car and subtract it by the
        //amount of time between frames
        if (timeSinceLastCar > 0f)
        {
            timeSinceLastCar -= Time.deltaTime;
            // Clamped to exactly 0 because the spawn check below tests for equality with 0.
            if (timeSinceLastCar <= 0f)
                timeSinceLastCar = 0f;
        }

        //play a random car every carFrequency
        float carThreshold = Random.Range(0f, carFrequency);
        // Each frame the cooldown is over, a car spawns with chance 10 / carFrequency. For
        // example, carFrequency 1000 gives 1%. Any value of 10 or less spawns on the first ready
        // frame.
        if (carThreshold < 10f && timeSinceLastCar == 0f)
        {
            // carSoundsVolume is indexed the same way, so it must be at least as long as
            // carSounds.
            int soundIndex = Random.Range(0, carSounds.Length);
            if (carSounds[soundIndex])
                MusicManager.instance.PlaySoundClip(carSounds[soundIndex], carSoundsVolume[soundIndex]);
            int startIndex = Random.Range(0, carStartingTransforms.Length);
            GameObject newCar = (GameObject)Instantiate(carPrefabs[Random.Range(0, carPrefabs.Length)],
                carStartingTransforms[startIndex].position, carStartingTransforms[startIndex].rotation);
            // The component is added before its speed is set, since a new CarMovementManager has
            // no speed of its own.
            newCar.AddComponent<CarMovementManager>();
            float moveSpeed = Random.Range(minCarSpeed, maxCarSpeed);
            newCar.GetComponent<CarMovementManager>().carSpeed = moveSpeed;
            timeSinceLastCar = timeBetweenCars;
        }

    }

}

/*
 * A MonoBehaviour whose Start, OnEnable and OnApplicationPause handlers are all empty.
 */
using UnityEngine;

public class NotificationManager : MonoBehaviour {

    void Start()
    {
    }

    void OnEnable() {
    }

    void OnApplicationPause(bool paused) {
    }
}

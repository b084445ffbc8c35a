/*
 * On start, cross-fades into ufoSpin, looping on layer 0.
 */
using UnityEngine;

public class UFOStatus2 : MonoBehaviour {

	// Use this for initialization
    void Start()
    {
        animation["ufoSpin"].layer = 0;
        animation["ufoSpin"].wrapMode = WrapMode.Loop;
        animation.CrossFade("ufoSpin");
    }
}

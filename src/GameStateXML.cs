/*
 * Declares a MonoBehaviour with no fields and no behavior.
 */
using UnityEngine;

public class GameStateXML : MonoBehaviour {
}

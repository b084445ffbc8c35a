// Stands in for the FingerGestures library's TBComponent, the base of its toolbox components; the scripts
// only name it as a type.
using UnityEngine;

public class TBComponent : MonoBehaviour
{
}

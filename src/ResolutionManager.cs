/*
 * At Start, sets the manual height of the UIRoot on the same object: height4x3 when width divided
 * by height, times three, equals exactly four, otherwise heightOther.
 */
using UnityEngine;

public class ResolutionManager : MonoBehaviour {

    private UIRoot root;
    public int height4x3 = 814;
    public int heightOther = 714;

    void Start()
    {
        AdjustForAspectRatio();
    }

    public void AdjustForAspectRatio()
    {
        float width, height, aspectRatio;
        width = Screen.width;
        height = Screen.height;
        aspectRatio = width / height;
        // The UIRoot is fetched on each call rather than cached.
        root = GetComponent<UIRoot>();
        if ((aspectRatio * 3) == 4)
        {
            root.manualHeight = height4x3;
        }
        else
        {
            root.manualHeight = heightOther;
        }
    }
}

/*
 * Centers a row of labels between the Start and End markers once, at load. Awake lays the labels
 * out left to right with wordSpace gaps, sums their scaled widths, moves this object so the group
 * is centered, then removes the component. Example: Start x 0, End x 200, widths 50 and 30, gap 20
 * gives a group width of 100 and groupX = 0 + 100 - 50 + OFFSET_FIX.
 */
using UnityEngine;

public class CenterMultipleUILabels : MonoBehaviour {
    public bool LabelsInChildren=true;
    public Transform Start, End;

    public float OFFSET_FIX;

    public float wordSpace = 20;

    float FrameLength;
    float LabelLength; 
    UILabel[] Labels;

    // Use this for initialization
	void Awake () {
        
        FrameLength = End.localPosition.x-Start.localPosition.x;
        if (LabelsInChildren)
        {
            Labels = GetComponentsInChildren<UILabel>();
        }
        else
        {
            Labels = GetComponents<UILabel>();
            // Labels on this object itself get no gap between them.
            wordSpace = 0;
        }
        for (int i = 1;i<Labels.Length;i++)
        {
            float pos = Labels[i - 1].transform.localPosition.x + Labels[i - 1].relativeSize.x * Labels[i - 1].cachedTransform.localScale.x + wordSpace;
            // Each label after the first is placed at the previous label's right edge plus the
            // gap, and its y and z are set to 0.
            Labels[i].transform.localPosition =
                new Vector3(pos,0,0);
        }
        foreach (UILabel Label in Labels)
        {
            LabelLength += Label.relativeSize.x * Label.cachedTransform.localScale.x;
        }
        LabelLength += wordSpace * ( Labels.Length - 1);

        float groupX = (Start.localPosition.x + FrameLength / 2) - LabelLength/2 + OFFSET_FIX;
        transform.localPosition = new Vector3(groupX, transform.localPosition.y, transform.localPosition.z);
        // Only this component is destroyed, not the labels, so the layout runs just once.
        Destroy(this);
	}
	
}

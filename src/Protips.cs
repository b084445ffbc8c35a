/*
 * Each time the label is enabled, it shows one localized tip chosen at random, unless a specific
 * tip is forced.
 */
using UnityEngine;

public class Protips : MonoBehaviour {
	private UILabel label;
	public string[] tips;
	public int forceMessage = -1;
	public int numMessages = 49;
	public int lastRealProtip = 24;
	
	void OnEnable(){
		label = GetComponent<UILabel>();
		int randomMessage;
		// A forceMessage from 1 to numMessages picks that tip; 0 or -1 means random.
		if(forceMessage>0 && forceMessage<=numMessages){
			randomMessage= forceMessage;
		}else{
			// The integer Range has an exclusive max, so this gives 1 to 9, and 8 of 9 rolls pick
			// a real protip.
			randomMessage = Random.Range(1,10);
			if(randomMessage<=8 ){
				// Gives 1 to lastRealProtip, retrying while it is 17.
				randomMessage = Random.Range(1,lastRealProtip+1);
				while(randomMessage==17){ //ugly hack, just to exclude one protip
					randomMessage = Random.Range(1,lastRealProtip+1);
				}
			}else{
				// The max is exclusive, so the defaults give tips 25 to 48.
				randomMessage = Random.Range(lastRealProtip+1,numMessages);
			}
		}
		// Single digits are zero-padded in the key: 7 becomes Protip07 and 12 stays Protip12.
		if(randomMessage<10){
			label.text = Localization.instance.Get("Protip0"+randomMessage);
		}else{
			label.text = Localization.instance.Get("Protip"+randomMessage);
		}
	}
	
	void OnDestroy(){
		label = null;
	}
}

/*
 * Shows banner text with a slam animation and queues texts that arrive while one is playing. A new
 * text interrupts the current one when its priority is at least as high. Otherwise it goes into a
 * queue kept in descending priority, and an entry of equal priority has its text replaced. Update
 * starts the front entry when the animation ends and clears the label once the queue is empty.
 * Level texts use their own animation and spawn a particle 0.4 s later, while wave texts play
 * waveClip.
 */
using UnityEngine;
using System.Collections;

[System.Serializable ]
public class SlamTextInfo{
	public string text;
	public int priority;
	public bool isLevelText;
}

public class UISlamText : MonoBehaviour {
	public string text = "This is a test";
	public GameObject SlamTextLevelParticle;
	public AudioClip waveClip;
	public float waveClipVolume = 1.0f;
	public AudioClip levelClip;
	public float levelClipVolume = 1.0f;
	private UILabel label;
	private ArrayList queue;
	private bool playing = false;
	private SlamTextInfo currentText;
	private float particleCountdown;
	private const float countdownAmount = 0.4f;
	
	// Use this for initialization
	void Start () {
		queue = new ArrayList();
		// Relies on a legacy Animation component on this object.
		animation.wrapMode = WrapMode.Once;
		label = GetComponent<UILabel>();
		currentText = new SlamTextInfo();
	}
	
	// Update is called once per frame
	void Update () {
		if(playing){
			if(!animation.isPlaying){
				if(queue.Count>0){
					// The front of the queue always holds the highest priority, so it plays next.
					currentText = (SlamTextInfo)queue[0];
					queue.RemoveAt(0);
					playSlamText (currentText.text,currentText.priority,currentText.isLevelText);				
				}else{
					// With nothing left, the label is cleared and polling stops until the next
					// playSlamText.
					label.text = string.Empty;
					playing = false;
				}
			}	
		}
		// The level particle spawns once, 0.4 s after a level text starts, at a fixed world
		// position.
		if(particleCountdown>0){
			particleCountdown-= Time.deltaTime;
			if(particleCountdown <=0){
				Instantiate(SlamTextLevelParticle,new Vector3(-0.006f,0.45f,0.5f),Quaternion.identity);
				particleCountdown = 0;
			}
		}
	}
	
	void OnDestroy(){
		label = null;
		queue = null;
		currentText = null;
		waveClip = null;
		levelClip = null;
	}
	
	public void playSlamText(string playText, int priority, bool isLevelText){
		if(animation.isPlaying){
			// A lower priority is queued; an equal or higher one interrupts. With 5 playing, a 3
			// waits and a 5 replaces it at once.
			if(currentText.priority > priority){
				bool added = false;
				SlamTextInfo textToAdd = new SlamTextInfo();
				textToAdd.text = playText;
				textToAdd.priority = priority;
				textToAdd.isLevelText = isLevelText;
				for(int i =0; i<queue.Count; i++){
					// An equal priority in the queue only has its text replaced; its level flag
					// stays as queued.
					if(((SlamTextInfo)queue[i]).priority == priority){
						((SlamTextInfo)queue[i]).text = playText;
						added = true;
						break;
					}else if(((SlamTextInfo)queue[i]).priority<priority){
						queue.Insert(i,textToAdd);	
						added = true;
						break;
					}
				}
				if(!added){
					queue.Add(textToAdd);
				}
			}else{
				animation.Stop();
				// When the lookup gives nothing, the raw text is shown as is.
				if(string.IsNullOrEmpty(Localization.instance.Get(playText))){
					label.text = playText;
				}else{
					label.text = Localization.instance.Get(playText);
				}
				animation.wrapMode = WrapMode.Once;
				if(!isLevelText && waveClip){
					MusicManager.instance.PlaySoundClip(waveClip,waveClipVolume);
				}
				if(!isLevelText){
					animation.Play ("slamAnim_Lower");
				}else{
					animation.Play ("slamAnim_Level");
					particleCountdown = countdownAmount;
				}
				playing = true;
				// currentText records what is on screen, for later priority comparisons.
				currentText.text = playText;
				currentText.priority =priority;
			}
		}else{
			if(string.IsNullOrEmpty(Localization.instance.Get(playText))){
				label.text = playText;
			}else{
				label.text = Localization.instance.Get(playText);
			}
			animation.wrapMode = WrapMode.Once;
			if(!isLevelText && waveClip){
				MusicManager.instance.PlaySoundClip(waveClip,waveClipVolume);
			}
			if(!isLevelText){
				animation.Play ("slamAnim_Lower");
			}else{
				animation.Play ("slamAnim_Level");
				particleCountdown = countdownAmount;
			}
			playing = true;
			currentText.text = playText;
			currentText.priority =priority;
		}
	}
	
	/// <summary>
	/// playSlamText never plays levelClip; it plays only through this public method.
	/// </summary>
	public void PlayLevelClip(){
		if(levelClip){
			MusicManager.instance.PlaySoundClip(levelClip,levelClipVolume);	
		}
	}
	
}

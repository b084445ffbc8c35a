/*
 * Sets up the legacy Animation component for each character and wraps its playback calls. Awake
 * picks a layout by the GameObject's exact name. The walk, move or idle clip loops on layer 0, and
 * other clips go on higher layers that override it; CHEER loops, and so does SIT for GRUNT.
 * Behemoth puts its block clips on layer 1 and everything else on layer 2. A name that matches
 * none of these keeps its imported settings.
 */
using UnityEngine;

public class EnemyAnimator : MonoBehaviour {
	void Awake(){
		if(gameObject.name.Equals("Behemoth")){
			animation["BEH_WALK"].layer = 0;
			animation["BEH_WALK"].wrapMode = WrapMode.Loop;
			animation["BLOCKLEFT"].layer = 1;
			animation["BLOCKRIGHT"].layer = 1;
			foreach (AnimationState state in animation){
				if(!state.name.Equals("BEH_WALK") && !state.name.Equals("BLOCKRIGHT") && !state.name.Equals("BLOCKLEFT")){
					state.layer = 2;
					if (state.name.Equals("CHEER"))
						state.wrapMode = WrapMode.Loop;
				}
			}
		}

		else if(gameObject.name.Equals("DODGER")){
			animation["WALK"].layer = 0;
			animation["WALK"].wrapMode = WrapMode.Loop;
			foreach(AnimationState state in animation){
				if(!state.name.Equals("WALK")){
					state.layer = 1;
					if (state.name.Equals("CHEER"))
						state.wrapMode = WrapMode.Loop;
				}
			}
		}

		else if(gameObject.name.Equals("Murray")){
			animation["IDLE"].layer = 0;
			animation["IDLE"].wrapMode = WrapMode.Loop;
			animation["RAYGUNIDLE"].layer = 0;
			animation["RAYGUNIDLE"].wrapMode = WrapMode.Loop;
			animation["SHOOT"].layer = 1;
			animation["ABDUCTION"].layer = 1;
		}

		else if(gameObject.name.Equals ("SPLITTER")){
			animation["MOVE"].layer = 0;
			animation["MOVE"].wrapMode = WrapMode.Loop;
			foreach(AnimationState state in animation){
				if(!state.name.Equals("MOVE")){
					state.layer = 1;
					if(state.name.Equals("CHEER"))
						state.wrapMode = WrapMode.Loop;
				}
			}
		}

		else if(gameObject.name.Equals ("GRUNT")){
			foreach (AnimationState state in animation){
				if (!state.name.Equals("WALK")){
					state.layer = 1;

					if (state.name.Equals ("CHEER") || state.name.Equals ("SIT"))
						state.wrapMode = WrapMode.Loop;
				}
				else{
					state.layer = 0;
					state.wrapMode = WrapMode.Loop;
				}
			}
		}
	}

	public void PlayAnim(string anim){
		// Blends in over 0.1 seconds; Dodger uses this for walk, hit and dodge clips.
		animation.CrossFade(anim, 0.1f);
	}

	public void PlayAnimNoBlending(string anim){
		// Starts at once without blending; Dodger uses this for SPAWN and death clips and polls
		// IsPlaying to see when they end.
		animation.Play(anim);
	}

	public void PlayAnimQueued(string anim){
		// Waits for the current playback and then fades in over 0.3 seconds.
		animation.CrossFadeQueued(anim, 0.3f);
	}

	public bool IsPlayingAnything(){
		return animation.isPlaying;
	}

	public bool IsPlaying(string anim){
		return animation.IsPlaying(anim);
	}

	public void StopAnims(){
		animation.Stop();
	}

	public void SetLooping(string anim, WrapMode setTo){
		// Guards against a clip name that has no state on this object.
		if(animation[anim]){
			animation[anim].wrapMode = setTo;
		}
	}

	public void Sample(){
		animation.Sample();
	}

	public float GetLength(string anim){
		return animation[anim].length;
	}
}

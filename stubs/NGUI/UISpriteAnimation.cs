// Stand-in for NGUI's UISpriteAnimation (NGUI is not on this machine): flips the UISprite on
// the same object through the atlas sprites whose names start with `namePrefix` (in name order),
// `framesPerSecond` a second on unscaled time, looping or stopping on the last frame.
using System.Collections.Generic;
using UnityEngine;

public class UISpriteAnimation : MonoBehaviour
{
	public int framesPerSecond = 30;
	public string namePrefix = "";
	public bool loop = true;

	List<string> mFrames = new List<string>();
	int mIndex = 0;
	float mElapsed = 0f;
	float mLastTime = -1f;

	void Start()
	{
		Reset();
	}

	/// <summary>
	/// Rebuilds the frame list and goes back to the first frame.
	/// </summary>
	public void Reset()
	{
		UISprite sprite = GetComponent<UISprite>();
		mFrames.Clear();
		if (sprite != null && sprite.atlas != null && sprite.atlas.spriteNames != null)
		{
			foreach (string name in sprite.atlas.spriteNames)
			{
				if (name != null && name.StartsWith(namePrefix ?? "")) mFrames.Add(name);
			}
			mFrames.Sort(System.StringComparer.Ordinal);
		}
		mIndex = 0;
		mElapsed = 0f;
		mLastTime = -1f;
		if (sprite != null && mFrames.Count > 0) sprite.spriteName = mFrames[0];
	}

	void Update()
	{
		float now = Time.realtimeSinceStartup;
		float delta = (mLastTime < 0f) ? 0f : now - mLastTime;
		mLastTime = now;
		if (mFrames.Count < 2 || framesPerSecond <= 0) return;

		mElapsed += delta;
		float frameTime = 1f / framesPerSecond;
		while (mElapsed >= frameTime)
		{
			mElapsed -= frameTime;
			if (mIndex + 1 < mFrames.Count) ++mIndex;
			else if (loop) mIndex = 0;
		}
		UISprite sprite = GetComponent<UISprite>();
		if (sprite != null) sprite.spriteName = mFrames[mIndex];
	}
}

// Stand-in for 2D Toolkit, which can't be had here. The art is missing, so every clip is a blank
// placeholder of one second: "move" loops, the others play once and then call AnimationCompleted.
using UnityEngine;

public class tk2dSpriteAnimation : Object {
}

public class tk2dSpriteAnimationClip {
	public string name;
	public bool loop;
}

public class tk2dSpriteAnimator : MonoBehaviour {
	public tk2dSpriteAnimation Library;
	public System.Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;
	tk2dSpriteAnimationClip clip;
	float played;

	public void Play(string name) {
		clip = new tk2dSpriteAnimationClip { name = name, loop = name == "move" };
		played = 0;
	}

	public bool IsPlaying(string name) { return clip != null && clip.name == name; }

	void Update() {
		if (clip == null || clip.loop) return;
		played += Time.deltaTime;
		if (played >= 1) {
			tk2dSpriteAnimationClip done = clip;
			clip = null;
			if (AnimationCompleted != null) AnimationCompleted(this, done);
		}
	}
}

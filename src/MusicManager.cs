/*
 * Plays one clip per game sound: each public method sends its matching clip once through source,
 * which must be set before any call, as Scene.Load does.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour {
	public AudioSource source;
	public AudioClip swipeIn, swipeOut, wrong, hexa, splash, animoji, win, hexaRepeat;

	public void mSwipeIn () {
		source.PlayOneShot(swipeIn);
	}
	public void mSwipeOut () {
		source.PlayOneShot(swipeOut);
	}
	public void mWrong () {
		source.PlayOneShot(wrong);
	}
	public void mHexa () {
		source.PlayOneShot(hexa);
	}
	public void mSplash () {
		source.PlayOneShot(splash);
	}
	public void mAnimoji () {
		source.PlayOneShot(animoji);
	}
	public void mWin () {
		source.PlayOneShot(win);
	}
	public void mmHexaRepeat () {
		source.PlayOneShot(hexaRepeat);
	}
}

/*
 * Plays one clip on an AudioSource and, for a clip that does not loop, runs an end callback when
 * playback finishes. PlaySound stores the callback and restarts AutoStopSound, which waits out the
 * remaining clip time and then calls StopSound. StopSound is the only place the callback fires, so
 * a looping sound reports its end only when it is stopped explicitly.
 */
using System;
using System.Collections;
using UnityEngine;

public class SoundObject : MonoBehaviour
{
	public AudioSource audioSource;

	// 재생이 끝났을 때 호출할 콜백
	private Action m_endAction;

	public bool PlaySound(AudioClip audioClip, Action endAction, float volum = 1f, bool isLoop = false)
	{
		if (audioSource == null)
		{
			return false;
		}

		m_endAction = endAction;
		audioSource.clip = audioClip;
		audioSource.volume = volum;
		audioSource.loop = isLoop;
		audioSource.Play();

		if (isLoop == false)
		{
			// Restarting by name cancels the wait left over from the previous clip on this object.
			StopCoroutine("AutoStopSound");
			StartCoroutine("AutoStopSound");
		}
		return true;
	}

	public bool PlaySound(string soundPath, Action endAction, float volum = 1f, bool isLoop = false)
	{
		AudioClip audioClip = ResourcesManager.LoadAsset<AudioClip>(AssetManager.AssetBundleType.None, soundPath);
		return PlaySound(audioClip, endAction, volum, isLoop);
	}

	private IEnumerator AutoStopSound()
	{
		while (audioSource.isPlaying)
		{
			// Waits out the remaining clip time; the loop checks again in case the source is still
			// playing after the wait.
			yield return new WaitForSeconds(audioSource.clip.length - audioSource.time);
		}
		StopSound(false);
	}

	public void StopSound(bool skipCallback = false)
	{
		audioSource.Stop();

		if (skipCallback == false && m_endAction != null)
		{
			// Clearing the callback before invoking it makes it run at most once per play.
			Action endAction = m_endAction;
			m_endAction = null;
			endAction();
		}
	}
}

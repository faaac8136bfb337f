/*
 * Closes the free-mode message: the close button plays FreeModeMessageClose, and a coroutine
 * started by name calls freeModeAlert.Close once that animation stops.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class FreeModeAlert : Singleton<FreeModeAlert> 
{
    
	public void OnAlertClose()
	{
		UIManager.Instance.ClickSoundPlay();

		UIManager.Instance.uiAnimationClip.Play ("FreeModeMessageClose");

		StartCoroutine ("SettingAnimationWait");
	}

	IEnumerator SettingAnimationWait()
	{
		yield return new WaitWhile (() => UIManager.Instance.uiAnimationClip.IsPlaying ("FreeModeMessageClose"));

		UIManager.Instance.freeModeAlert.Close ();

	}
}

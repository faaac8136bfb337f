/*
 * Handles the quit-confirmation buttons: Yes plays the click sound and quits the application,
 * while No plays the ExitClose animation and closes the exit panel only once that animation has
 * stopped.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ExitPanel : Singleton<ExitPanel> 
{
	public void YesButtonClick()
	{
		UIManager.Instance.ClickSoundPlay();

		Application.Quit ();
	}

	public void NoButtonClick()
	{
		UIManager.Instance.ClickSoundPlay();

		UIManager.Instance.uiAnimationClip.Play ("ExitClose");

		StartCoroutine ("ExitAnimationWait");
	}

	IEnumerator ExitAnimationWait()
	{
		yield return new WaitWhile (() => UIManager.Instance.uiAnimationClip.IsPlaying ("ExitClose"));

		UIManager.Instance.exitPanel.Close ();
	}
}

/*
 * Closes the rate-us prompt in the menu or the play area. It chooses UIManager when that exists
 * and UIManagerPlayArea otherwise. Later only closes the prompt. Rate also calls RateUs, saves
 * RateYes as 1 and logs an event. Both paths wait for "RateUsClose" to end before closing the
 * panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RateUsPanel : Singleton<RateUsPanel> {
    public void LaterButton() {
        if (UIManager.Instance != null) {
            UIManager.Instance.ClickSoundPlay();

            UIManager.Instance.uiAnimationClip.Play("RateUsClose");
        } else {
            UIManagerPlayArea.Instance.ClickSoundPlay();
            UIManagerPlayArea.Instance.playAreaAlertAnimation.Play("RateUsClose");
        }
        StartCoroutine("RateUsAnimationWait");
    }

    IEnumerator RateUsAnimationWait() {
        // The same UIManager check as in the callers picks which animation to wait on and which
        // panel to close.
        if (UIManager.Instance != null) {
            yield return new WaitWhile(() => UIManager.Instance.uiAnimationClip.IsPlaying("RateUsClose"));
            UIManager.Instance.rateUsPanel.Close();

        } else {
            yield return new WaitWhile(() => UIManagerPlayArea.Instance.playAreaAlertAnimation.IsPlaying("RateUsClose"));
            UIManagerPlayArea.Instance.rateUsPanel.Close();
        }
    }

    public void RateClick() {

        if (UIManager.Instance != null) {
            UIManager.Instance.ClickSoundPlay();

            GoogleMobileAdsDemoScript.Instance.RateUs();
            UIManager.Instance.uiAnimationClip.Play("RateUsClose");
        } else {
            UIManagerPlayArea.Instance.ClickSoundPlay();

            GoogleMobileAdsDemoScript.Instance.RateUs();
            UIManagerPlayArea.Instance.playAreaAlertAnimation.Play("RateUsClose");
        }
        // RateYes is set only on this path, not by LaterButton.
        PlayerPrefs.SetInt("RateYes", 1);
        GoogleMobileAdsDemoScript.Instance.LogEvent("Rate_Us", "Clicked", "Rate_Click", 1);
        StartCoroutine("RateUsAnimationWait");

    }

}

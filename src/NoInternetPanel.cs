/*
 * Closes the no-internet alert in either UI context. When UIManager exists it uses the menu
 * manager; otherwise it uses UIManagerPlayArea. The coroutine checks the same condition again and
 * waits for "NoInternetClose" to stop before closing the matching panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NoInternetPanel : Singleton<NoInternetPanel> {


    public void BackClick() {
        if (UIManager.Instance != null) {
            UIManager.Instance.ClickSoundPlay();
            UIManager.Instance.uiAnimationClip.Play("NoInternetClose");
        } else {
            UIManagerPlayArea.Instance.ClickSoundPlay();
            UIManagerPlayArea.Instance.playAreaAlertAnimation.Play("NoInternetClose");
        }
        StartCoroutine("NoInternetAnimationWait");
    }

    IEnumerator NoInternetAnimationWait() {
        // UIManager is checked again here rather than remembered, so both methods must choose the
        // same branch for the right clip to be waited on.
        if (UIManager.Instance != null) {
            yield return new WaitWhile(() => UIManager.Instance.uiAnimationClip.IsPlaying("NoInternetClose"));
            UIManager.Instance.noInternetPanel.Close();

        } else {
            yield return new WaitWhile(() => UIManagerPlayArea.Instance.playAreaAlertAnimation.IsPlaying("NoInternetClose"));
            UIManagerPlayArea.Instance.noInternetPanel.Close();
        }

    }
}

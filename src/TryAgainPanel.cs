/*
 * Closes the try-again panel after its close animation. UIManager is used when it exists, and
 * UIManagerPlayArea otherwise. BackClick plays the click sound and the close clip, and the
 * coroutine waits until the clip stops before closing the panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class TryAgainPanel : Singleton<TryAgainPanel>
{
    public void BackClick()
    {
        if (UIManager.Instance != null)
        {
            UIManager.Instance.ClickSoundPlay();
            UIManager.Instance.uiAnimationClip.Play("TryAgainClose");
        }
        else
        {
            UIManagerPlayArea.Instance.ClickSoundPlay();
            UIManagerPlayArea.Instance.playAreaAlertAnimation.Play("TryAgainClose");
        }
        StartCoroutine("TryAgainAnimationWait");
    }
    IEnumerator TryAgainAnimationWait()
    {
        // The same null check as in BackClick ensures the coroutine waits on the manager that
        // started the clip.
        if (UIManager.Instance != null)
        {
            yield return new WaitWhile(() => UIManager.Instance.uiAnimationClip.IsPlaying("TryAgainClose"));
            UIManager.Instance.tryAgainPanel.Close();
        }
        else
        {
            yield return new WaitWhile(() => UIManagerPlayArea.Instance.playAreaAlertAnimation.IsPlaying("TryAgainClose"));
            UIManagerPlayArea.Instance.tryAgainPanel.Close();
        }
    }
}

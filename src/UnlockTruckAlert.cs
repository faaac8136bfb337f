/*
 * Closes the unlock-truck alert: plays the click sound and close clip, waits until the clip stops,
 * then closes the panel through UIManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UnlockTruckAlert : Singleton<UnlockTruckAlert>
{
    public void OnAlertClose()
    {
        UIManager.Instance.ClickSoundPlay();
        UIManager.Instance.uiAnimationClip.Play("unlockTruckClose");
        StartCoroutine("SettingAnimationWait");
    }

    IEnumerator SettingAnimationWait()
    {
        yield return new WaitWhile(() => UIManager.Instance.uiAnimationClip.IsPlaying("unlockTruckClose"));
        UIManager.Instance.unlockTruck.Close();
    }

}

/*
 * Closes the not-enough-money alert. It plays "noMoneyClose" and waits for the clip to stop before
 * closing the panel through UIManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NoMoneyPanel : Singleton<NoMoneyPanel> {

    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }

    public void OnAlertClose() {
        UIManager.Instance.uiAnimationClip.Play("noMoneyClose");
        StartCoroutine("SettingAnimationWait");
    }

    IEnumerator SettingAnimationWait() {
        yield return new WaitWhile(() => UIManager.Instance.uiAnimationClip.IsPlaying("noMoneyClose"));
        UIManager.Instance.noMoneyPanel.Close();
    }

}

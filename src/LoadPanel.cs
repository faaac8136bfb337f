/*
 * Animates the loading bar, then hands control back to GameManager. Both coroutines add 0.01 to
 * fillAmount every 0.02 s of scaled time. Starting from zero, that takes about 100 steps, roughly
 * 2 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LoadPanel : MonoBehaviour {

    public Image loadBar;
    // Use this for initialization
    void Start() {
        // The WaitForSeconds waits use scaled time, so timeScale is set to 1 here to keep the bar
        // moving.
        Time.timeScale = 1;
    }

    // Update is called once per frame
    void Update() {

    }

    public IEnumerator FillLoading() {
        while (loadBar.fillAmount < 1f) {
            yield return new WaitForSeconds(.02f);
            loadBar.fillAmount += 0.01f;
        }

        UIManagerPlayArea.Instance.goodsLoadPanel.Close();
        GameManager.Instance.ItemIsLoaded();

    }

    public IEnumerator LevelCompleteLoading() {
        while (loadBar.fillAmount < 1f) {
            yield return new WaitForSeconds(.02f);
            loadBar.fillAmount += 0.01f;
        }

        UIManagerPlayArea.Instance.goodsLoadPanel.Close();
        GameManager.Instance.ItemIsLoaded();
    }

}

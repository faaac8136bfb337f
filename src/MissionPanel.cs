/*
 * Types a mission message out one character at a time. The GameManager flag and game time are
 * restored when OK is pressed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MissionPanel : MonoBehaviour {
    public Text message;

    public void ChangeMessage(string msg) {
        GameManager.Instance.IsMessageNotDisplay = false;
        StartCoroutine(MessagePrint(msg));
    }

    public void OkClick() {
        UIManagerPlayArea.Instance.messagePanel.Close();
        GameManager.Instance.IsMessageNotDisplay = true;
        Time.timeScale = 1;
        // Re-enables vehicle control, which this panel does not disable itself.
        GameManager.Instance.RCCV3.canControl = true;
    }

    IEnumerator MessagePrint(string msg) {
        // The waits run on real time, so the message types out even with timeScale at 0.
        yield return new WaitForSecondsRealtime(0);
        int j = msg.Length;
        // j counts from msg.Length down to 0, giving Length+1 steps. For "Go" the text shows "",
        // then "G", then "Go", 0.05 s apart.
        while (j >= 0) {
            message.text = msg.Substring(0, msg.Length - j);
            j--;
            yield return new WaitForSecondsRealtime(.05f);
        }
    }
}

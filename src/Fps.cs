using System.Collections;
using UnityEngine;

public class Fps : MonoBehaviour
{
    float count;
    string label = string.Empty;

    /// <summary>
    /// While timeScale is 1, it samples one frame's 1/deltaTime after 0.1 s; a deltaTime of 0.02
    /// gives "FPS :50". Otherwise it shows "Pause". The loop repeats after 0.5 s. The waits are in
    /// real time, so the loop goes on while a pause holds timeScale at 0.
    /// </summary>
    private IEnumerator Start()
    {
        GUI.depth = 2;

        while (true)
        {
            if (Time.timeScale == 1)
            {
                yield return new WaitForSecondsRealtime(0.1f);
                count = (1 / Time.deltaTime);
                label = "FPS :" + (Mathf.Round(count));
            }
            else
            {
                label = "Pause";
            }

            yield return new WaitForSecondsRealtime(0.5f);
        }
    }

    void OnGUI()
    {
        GUI.Label(new Rect(5, 40, 100, 25), label);
    }
}

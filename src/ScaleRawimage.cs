/*
 * Animates a UI element's vertical scale from the RCC_UIController on the same object. While
 * pressed, input falls at sensitivity per second toward 0.2; when released, it rises at gravity
 * per second toward 0.5. The y scale is 0.5 + input, so it ranges from 0.7 to 1.0.
 */
using UnityEngine;

public class ScaleRawimage : MonoBehaviour
{


    public float input;
    private float scaleY;
    public float sensitivity = 5f;
    public float gravity = 2.0f;

    private RCC_UIController UI;

    // Use this for initialization
    void Start()
    {
        input = 0.5f;
        scaleY = 0.5f;
        UI = GetComponent<RCC_UIController>();
    }

    // Update is called once per frame
    void Update()
    {
        if (UI.pressing)
        {
            if (input > 0.2f)
            {
                input -= Time.deltaTime * sensitivity;
                // The scale is set before the clamp below, so a step can briefly overshoot: input
                // 0.21 minus 0.05 gives 0.16 and a scale of 0.66, then input is clamped to 0.2.
                transform.localScale = new Vector3(1, scaleY + input, 1);
            }
        }
        else
        {
            if (input < 0.49f)
            {
                input += Time.deltaTime * gravity;
                transform.localScale = new Vector3(1, scaleY + input, 1);
            }
        }


        if (input < 0.2f)
        {
            input = 0.2f;
        }
        if (input > 0.5f)
        {
            input = 0.5f;
        }
    }

}

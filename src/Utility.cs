using System.Collections;
using UnityEngine;

public class Utility : Singleton<Utility>
{
    /// <summary>
    /// Moves target by offset, evenly over the given seconds of scaled time.
    /// </summary>
    public void MoveObject(Transform target, Vector3 offset, float seconds)
    {
        StartCoroutine(Move(target, target.position, target.position + offset, seconds));
    }

    IEnumerator Move(Transform target, Vector3 from, Vector3 to, float seconds)
    {
        for (float t = 0; t < seconds; t += Time.deltaTime)
        {
            target.position = Vector3.Lerp(from, to, t / seconds);
            yield return null;
        }
        target.position = to;
    }
}

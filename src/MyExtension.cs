using UnityEngine;

/// <summary>
/// Shows and hides a panel by its GameObject.
/// </summary>
public static class MyExtension
{
    public static void Open(this MonoBehaviour panel)
    {
        panel.gameObject.SetActive(true);
    }

    public static void Close(this MonoBehaviour panel)
    {
        panel.gameObject.SetActive(false);
    }
}

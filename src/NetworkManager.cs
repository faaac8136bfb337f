/*
 * Exposes a static connection event, which FirePlayerConnectedToNetwork raises with true when
 * anything is subscribed. While enabled, this component subscribes its own empty handler and
 * removes it in OnDisable.
 */
using UnityEngine;
using UnityEngine.Networking;

public class NetworkManager : Singleton<NetworkManager>
{

    #region Delegates/Events
    public delegate void OnPlayerConnectedToNetwork(bool success);
    public static event OnPlayerConnectedToNetwork onPlayerConnectedToNetwork;
    #endregion

    // Use this for initialization
    void Start()
    {

    }

    void OnEnable()
    {
        onPlayerConnectedToNetwork += HandleOnPlayerConnectedToNetwork;
    }

    void OnDisable()
    {
        onPlayerConnectedToNetwork -= HandleOnPlayerConnectedToNetwork;
    }

    void HandleOnPlayerConnectedToNetwork(bool success)
    {

    }

	public static void FirePlayerConnectedToNetwork(){
		bool success = true;
		// Raising is skipped when nothing is subscribed.
		if (onPlayerConnectedToNetwork != null) {
			onPlayerConnectedToNetwork (success);
		}
	}

}

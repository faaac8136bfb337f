/*
 * Checks NetworkManager's static player-connected event: each handler added to it hears true when
 * the fire method runs. Once both handlers are removed and the component is disabled, a second
 * fire adds nothing to the list, so it holds exactly two values.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class LibraryTests : GameTest
{
    [Fact]
    public void L1_FirePlayerConnectedToNetwork_RaisesTrueForEverySubscriber()
    {
        var heard = new List<bool>();
        NetworkManager.OnPlayerConnectedToNetwork first = heard.Add, second = heard.Add;
        NetworkManager manager = new GameObject("NetworkManager").AddComponent<NetworkManager>();
        NetworkManager.onPlayerConnectedToNetwork += first;
        NetworkManager.onPlayerConnectedToNetwork += second;
        NetworkManager.FirePlayerConnectedToNetwork();
        NetworkManager.onPlayerConnectedToNetwork -= first;
        NetworkManager.onPlayerConnectedToNetwork -= second;
        manager.enabled = false;
        NetworkManager.FirePlayerConnectedToNetwork();
        Assert.Equal(new[] { true, true }, heard);
    }
}

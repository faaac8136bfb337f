/*
 * Closes the shop: OnShopClose plays shopClose, and a coroutine polls each frame until that clip
 * stops before closing the shop panel, so the animation finishes first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShopPanel : Singleton<ShopPanel>
{
    public Text[] priceText;
    public List<string> coinPrice = new List<string>();
    public void OnShopClose()
    {
        UIManager.Instance.uiAnimationClip.Play("shopClose");
        StartCoroutine("ShopAnimationWait");
        UIManager.Instance.ClickSoundPlay();
    }

    IEnumerator ShopAnimationWait()
    {
        yield return new WaitWhile(() => UIManager.Instance.uiAnimationClip.IsPlaying("shopClose"));
        MyExtension.Close(UIManager.Instance.shopPanel);
    }
}

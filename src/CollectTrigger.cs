/*
 * Pickup or drop-off zone for the truck. Any collider entering activates GameManager's first child
 * outside mode 1, and the player's first entry shows a level-specific instruction. Once the
 * player's car stays inside at a speed of at most 1 while GameManager reports no message
 * displayed, the goods loading panel opens once and its fill coroutine starts.
 */
using UnityEngine;

public class CollectTrigger : MonoBehaviour
{
    public bool isOneTime = true, isOneTime2 = true;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerEnter(Collider other)
    {
        // This runs for every collider, not only the player, and before any tag check.
        if (GameManager.Instance.CurrentMode != 1)
        {
            GameManager.Instance.Children[0].SetActive(true);
        }
        if (other.gameObject.tag == "Player" && isOneTime2)
        {
            // Only levels 6 to 15 and 21 to 25 show a message; on other levels isOneTime2 stays
            // true and nothing is shown.
            if (GameManager.Instance.LevelNo >= 6 && GameManager.Instance.LevelNo <= 10)
            {
                UIManagerPlayArea.Instance.messagePanel.Open();
                UIManagerPlayArea.Instance.messagePanel.ChangeMessage("Stop The Truck,Pick Up Goods And Reach At Destination !");
                isOneTime2 = false;
            }
            else if (GameManager.Instance.LevelNo >= 11 && GameManager.Instance.LevelNo <= 15)
            {
                UIManagerPlayArea.Instance.messagePanel.Open();
                UIManagerPlayArea.Instance.messagePanel.ChangeMessage("Stop The Truck,Drop Goods And Go Return To Destination !");
                isOneTime2 = false;
            }
            else if (GameManager.Instance.LevelNo >= 21 && GameManager.Instance.LevelNo <= 25)
            {
                UIManagerPlayArea.Instance.messagePanel.Open();
                UIManagerPlayArea.Instance.messagePanel.ChangeMessage("Stop The Truck,Pick Up Goods And Reach At Destination !");
                isOneTime2 = false;
            }
        }
    }
    private void OnTriggerStay(Collider other)
    {
        // The speed comes from the RCC car controller on the collider's root object, so the player
        // collider must sit under such a car.
        if (other.gameObject.tag == "Player" && other.transform.root.GetComponent<RCC_CarControllerV3>().speed <= 1 && isOneTime && GameManager.Instance.IsMessageNotDisplay)
        {
            isOneTime = false;
            Debug.Log(other.gameObject.tag);
            UIManagerPlayArea.Instance.goodsLoadPanel.Open();
            UIManagerPlayArea.Instance.goodsLoadPanel.StartCoroutine("FillLoading");
        }
    }
}

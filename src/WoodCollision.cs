using UnityEngine;

public class WoodCollision : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    private void OnCollisionEnter(Collision collision)
    {
        // Cargo touching Finish or FinishRoad ends the game. Unparenting first stops it from
        // moving with the truck.
        if (collision.gameObject.tag == "Finish" || collision.gameObject.tag == "FinishRoad")
        {
            transform.parent = null;
            GameManager.Instance.GameOver();
        }
    }
}

using UnityEngine;

public class TruckCollision : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        // Only the current checkpoint is active, so reaching it moves the route on by one.
        if (other.gameObject.tag == "CheckPoint")
        {
            GameManager.Instance.runTimeActiveDeactiveCheckPoint();
        }
        else if (other.gameObject.tag == "Finish_Point")
        {
            GameManager.Instance.LevelFinish();
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        // Each hit takes a tenth of the life bar, as every band's reward in LevelCompletePanel
        // reaches 0 at ten collisions; the hit that empties it crashes the run.
        if (collision.gameObject.tag == "AICar" || collision.gameObject.tag == "Obstacle")
        {
            GameManager.Instance.totalCollision++;
            UIManagerPlayArea.Instance.gamePlayPanel.lifeFillImage.fillAmount -= 0.1f;
            // A tenth taken ten times from 1 leaves a float a little above 0.
            if (UIManagerPlayArea.Instance.gamePlayPanel.lifeFillImage.fillAmount < 0.05f)
            {
                GameManager.Instance.GameOverCrash();
            }
        }
    }
}

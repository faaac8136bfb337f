/*
 * After 0.4 s, places this trigger using per-level arrays for levels 16 to 25 and moves it to the
 * world origin on other levels. The first player entry switches the RCC camera to a top-down view.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class CameraRotate : MonoBehaviour
{
    bool isTrigger = true;
    public Vector3[] possition;
    public Vector3[] rotation;
    void Start()
    {
        StartCoroutine("callDellay");
    }

    IEnumerator callDellay()
    {
        yield return new WaitForSeconds(0.4f);
        if (GameManager.Instance.LevelNo >= 16 && GameManager.Instance.LevelNo <= 25)
        {
            // Arrays are indexed by LevelNo - 16, so level 16 reads entry 0 and level 25 reads
            // entry 9; both arrays need ten entries.
            gameObject.transform.position = possition[GameManager.Instance.LevelNo - 16];
            gameObject.transform.rotation = Quaternion.Euler(rotation[GameManager.Instance.LevelNo - 16]);
        }
    
        else
        gameObject.transform.position = Vector3.zero;
    }
   
    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerEnter(Collider other)
    {
        if (isTrigger && other.gameObject.tag == "Player")
        {
            // Zero distance, height 12 and a 90° pitch give an overhead view; TruckConnected later
            // restores distance 11, height 3 and pitch 7.
            RCC_CameraConfig.Instance.distance = 0.0f;
            RCC_CameraConfig.Instance.height = 12.0f;
            RCC_SceneManager.Instance.activePlayerCamera.TPSPitchAngle = 90;
            RCC_CameraConfig.Instance.StartCoroutine("CallWait");
            RCC_Camera.Instance.GetPlayerCar();
            // Cleared after the first player entry, so the camera switch happens once.
            isTrigger = false;
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
        }
    }
}

/*
 * Attaches a trailer to the player truck on levels 16 to 25. After 0.4 s, those levels look up the
 * trailer and truck by name, while other levels mark the truck as already connected so the trigger
 * does nothing. Entering a TrollyConnect trigger while unconnected parents and joints the trailer
 * to the truck, turns on its physics, restores a chase camera and retargets the arrow.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TruckConnected : MonoBehaviour
{
    public bool isConnected;
    public GameObject truckTrolly;
    public GameObject playerTruck;

    GameObject trollyObject;

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine("CallAfterFewSecond");
    }

    IEnumerator CallAfterFewSecond()
    {
        yield return new WaitForSeconds(0.4f);
        // The 0.4 s delay gives GameManager time to have LevelNo ready, as the other
        // level-dependent scripts also wait 0.4 s.
        if (GameManager.Instance.LevelNo >= 16 && GameManager.Instance.LevelNo <= 25)
        {
            truckTrolly = GameObject.Find("Truck_Trailer");
            playerTruck = GameObject.Find("Truck_1");
            trollyObject = GameObject.Find("Trolly_Object");
        }
        else
        { isConnected = true; }
    }
    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "TrollyConnect" && isConnected == false)
        {
            // Set first so the attachment runs only once.
            isConnected = true;
            truckTrolly.transform.parent = playerTruck.transform;
            // The trailer is first placed at a fixed offset in the truck's local space, so it
            // starts from the same hitch point every time.
            truckTrolly.transform.localPosition = new Vector3(0, -0.43f, 0.9f);
            // The joint links to the truck's Rigidbody, and freeing the angular X and Y limits
            // lets the trailer pitch and swing within the joint's limits.
            truckTrolly.GetComponent<ConfigurableJoint>().connectedBody = playerTruck.GetComponent<Rigidbody>();
            truckTrolly.GetComponent<ConfigurableJoint>().angularXMotion = ConfigurableJointMotion.Limited;
            truckTrolly.GetComponent<ConfigurableJoint>().angularYMotion = ConfigurableJointMotion.Limited;
            // Removing constraints, clearing isKinematic and enabling gravity hand the trailer
            // over to the physics simulation.
            truckTrolly.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
            truckTrolly.GetComponent<Rigidbody>().isKinematic = false;
            truckTrolly.GetComponent<Rigidbody>().useGravity = true;
            truckTrolly.GetComponent<RCC_TruckTrailer>().enabled = true;
            // Undoes CameraRotate's overhead view: distance 11, height 3 and a 7° pitch.
            RCC_CameraConfig.Instance.distance = 11.0f;
            RCC_CameraConfig.Instance.height = 3.0f;
            RCC_SceneManager.Instance.activePlayerCamera.TPSPitchAngle = 7;
            RCC_CameraConfig.Instance.StartCoroutine("CallWait");
            RCC_Camera.Instance.GetPlayerCar();
            // ArrowIndication destroys itself in mode 1, so the arrow is only retargeted in other
            // modes.
            if (GameManager.Instance.CurrentMode != 1)
            {
                GameManager.Instance.Children[0].SetActive(true);
                // Clearing the target makes FindTarget search again; with its one-time camera step
                // already used, it picks CollectTrigger or Finish_Point.
                ArrowIndication.Instance.targetOBJ = null;
                ArrowIndication.Instance.StartCoroutine(ArrowIndication.Instance.FindTarget());
            }
        }
    }
}

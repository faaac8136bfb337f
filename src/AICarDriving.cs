/*
 * Drives an AI car along a chain of waypoint transforms using WheelColliders. Each frame, GetSteer
 * aims the front wheels at the current waypoint, moves on to the next one once inside the distance
 * radius, and either ends or wraps the route. RunCar then reads the shared newSteer to choose a
 * speed cap and apply motor or brake torque. A self-rescheduling coroutine samples the position
 * every resetTime seconds and teleports a car that has not moved back to its spawn pose. Trigger
 * contact with the player or other AI cars stops the car, and isRewinding removes the driving
 * force.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public partial class AICarDriving : MonoBehaviour
{
    public enum Loop
    {
        Yes,
        No
    }

    /// <summary>
    /// Current speed in km/h, written by RunCar; TurnSpeed and TopSpeed are compared against it.
    /// </summary>
    public float Speed;
    /// <summary>
    /// Arrival radius: once the current waypoint is this close in the car's local space, GetSteer
    /// moves on to the next one.
    /// </summary>
    public float distance;

    public float TurnSpeed = 5;
    public float TopSpeed;

    public float maxTorque = 20;
    public float brakeTroue = 20;
    public float deaccelarationSpeed = 20;

    public float TurnRotate = 15;
    public float maxSteer = 50;

    public Transform COM;
    Rigidbody myCarRB;
    /// <summary>
    /// Wheels 0 and 1 are the steered pair, and every torque write touches indices 0 to 3, so
    /// exactly four wheels are needed.
    /// </summary>
    public WheelCollider[] WC;

    public List<Transform> Path;
    public Transform PathGroup;
    /// <summary>
    /// Index into Path of the waypoint being driven toward.
    /// </summary>
    public int currentObj;
    public bool IsRunnable;
    int firstWaypoint;
    /// <summary>
    /// Seconds between AccidentCheck samples.
    /// </summary>
    float resetTime = 5;
    /// <summary>
    /// Spawn pose captured in Start and restored by ResetMe.
    /// </summary>
    Vector3 myoldPostion;
    Quaternion myoldRotation;
    /// <summary>
    /// Position recorded at the previous AccidentCheck sample.
    /// </summary>
    Vector3 MyLastPosition;

    bool Reset = true;

    public bool isRewinding;
    public Loop CurrentLoop = Loop.No;

    /// <summary>
    /// Steer angle computed by GetSteer and read by RunCar in the same frame.
    /// </summary>
    private float newSteer;

    void Start()
    {
        // Instance names pick which waypoint container the car follows; any other name keeps the
        // PathGroup assigned in the Inspector.
        if (this.gameObject.name == "City_CarAI1(Clone)" || this.gameObject.name == "City_CarAI4(Clone)" || this.gameObject.name == "City_CarAI5(Clone)")
        {
            PathGroup = GameObject.Find("Waypoints Container1").transform;
        }
        else if (this.gameObject.name == "City_CarAI2(Clone)" || this.gameObject.name == "City_CarAI3(Clone)")
        {
            PathGroup = GameObject.Find("Waypoints Container2").transform;
        }

        myoldPostion = transform.position;
        myoldRotation = transform.rotation;
        myCarRB = GetComponent<Rigidbody>();
        // centerOfMass is in local space, so the COM marker's world position is converted first.
        myCarRB.centerOfMass = transform.InverseTransformPoint(COM.transform.position);

        // Path must exist before Update first calls GetSteer, which indexes it.
        GetPath();
        MyLastPosition = transform.position;

        firstWaypoint = 0;

        // The stall check starts only if the car is runnable at spawn, but once started it keeps
        // rescheduling itself regardless of IsRunnable.
        if (IsRunnable)
        {
            StartCoroutine("AccidentCheck");
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (IsRunnable)
        {
            // GetSteer runs first so that RunCar sees this frame's newSteer.
            if (!isRewinding)
            {
                GetSteer();
                RunCar();
            }
            else
            {
                // While rewinding, the wheels keep tracking the waypoint but get neither motor nor
                // brake torque.
                GetSteer();
                WC[0].brakeTorque = 0;
                WC[1].brakeTorque = 0;
                WC[2].brakeTorque = 0;
                WC[3].brakeTorque = 0;
                WC[0].motorTorque = 0;
                WC[1].motorTorque = 0;
                WC[2].motorTorque = 0;
                WC[3].motorTorque = 0;
            }
        }
        else
        {
            // A stopped car that is rewinding keeps whatever torques it last had.
            if (!isRewinding)
                brakeCar();
        }
    }

    void GetPath()
    {
        // GetComponentsInChildren returns transforms in hierarchy order, PathGroup's own transform
        // included, and that order becomes the driving order.
        Transform[] ArrayPath = PathGroup.GetComponentsInChildren<Transform>();
        Path = new List<Transform>();

        foreach (Transform item in ArrayPath)
        {
            if (item != transform)
            {
                Path.Add(item);
            }
        }
    }

    void GetSteer()
    {
        // The waypoint is projected to the car's height so only the horizontal offset counts;
        // local x is its sideways offset.
        Vector3 RelativeVector = transform.InverseTransformPoint(Path[currentObj].position.x, transform.position.y, Path[currentObj].position.z);
        // x divided by magnitude is the sine of the bearing, so the steer ranges from -maxSteer to
        // maxSteer: with maxSteer 50, a waypoint 10 m ahead and 10 m right gives 50 × 0.707 ≈
        // 35.4.
        newSteer = (maxSteer * (RelativeVector.x / RelativeVector.magnitude));
        WC[0].steerAngle = newSteer;
        WC[1].steerAngle = newSteer;

        if (RelativeVector.magnitude <= distance)
        {
            // At most one waypoint is passed per frame.
            currentObj++;
        }

        if (currentObj >= Path.Count)
        {
            // Without looping, the car stops and currentObj stays equal to Path.Count, which keeps
            // OnTriggerExit from restarting it until ResetMe runs.
            if(CurrentLoop == Loop.No)
            {
                IsRunnable = false;
            }
            else
            {
                currentObj = 0;
            }
        }
    }

    void RunCar()
    {
        // velocity is in m/s, and multiplying by 3.6 gives km/h, so 10 m/s reads as 36.
        Speed = myCarRB.velocity.magnitude * 3.6f;

        // The thresholds are asymmetric: steer above 1 counts as a right turn, below -2 as a left
        // turn, and anything from -2 to 1 as straight.
        if (newSteer > 1)
        {
            // In turns the cap is TurnSpeed: below it the car accelerates, and at or above it the
            // car brakes with deaccelarationSpeed.
            if (Speed < TurnSpeed)
            {
                WC[0].brakeTorque = 0;
                WC[1].brakeTorque = 0;
                WC[2].brakeTorque = 0;
                WC[3].brakeTorque = 0;
                WC[0].motorTorque = maxTorque;
                WC[1].motorTorque = maxTorque;
                WC[2].motorTorque = maxTorque;
                WC[3].motorTorque = maxTorque;
            }
            else
            {
                WC[0].brakeTorque = deaccelarationSpeed;
                WC[1].brakeTorque = deaccelarationSpeed;
                WC[2].brakeTorque = deaccelarationSpeed;
                WC[3].brakeTorque = deaccelarationSpeed;
                WC[0].motorTorque = 0;
                WC[1].motorTorque = 0;
                WC[2].motorTorque = 0;
                WC[3].motorTorque = 0;
            }

            // Besides steering the wheels, the body is yawed directly by TurnRotate degrees per
            // second.
            transform.Rotate(0, Time.deltaTime * TurnRotate, 0);
        }
        else if (newSteer < -2)
        {
            if (Speed < TurnSpeed)
            {
                WC[0].brakeTorque = 0;
                WC[1].brakeTorque = 0;
                WC[2].brakeTorque = 0;
                WC[3].brakeTorque = 0;
                WC[0].motorTorque = maxTorque;
                WC[1].motorTorque = maxTorque;
                WC[2].motorTorque = maxTorque;
                WC[3].motorTorque = maxTorque;
            }
            else
            {
                WC[0].brakeTorque = deaccelarationSpeed;
                WC[1].brakeTorque = deaccelarationSpeed;
                WC[2].brakeTorque = deaccelarationSpeed;
                WC[3].brakeTorque = deaccelarationSpeed;
                WC[0].motorTorque = 0;
                WC[1].motorTorque = 0;
                WC[2].motorTorque = 0;
                WC[3].motorTorque = 0;
            }

            transform.Rotate(0, Time.deltaTime * -TurnRotate, 0);
        }
        else
        {
            // On straights the cap is TopSpeed instead of TurnSpeed.
            if (Speed < TopSpeed)
            {
                WC[0].brakeTorque = 0;
                WC[1].brakeTorque = 0;
                WC[2].brakeTorque = 0;
                WC[3].brakeTorque = 0;
                WC[0].motorTorque = maxTorque;
                WC[1].motorTorque = maxTorque;
                WC[2].motorTorque = maxTorque;
                WC[3].motorTorque = maxTorque;
            }
            else
            {
                WC[0].brakeTorque = deaccelarationSpeed;
                WC[1].brakeTorque = deaccelarationSpeed;
                WC[2].brakeTorque = deaccelarationSpeed;
                WC[3].brakeTorque = deaccelarationSpeed;
                WC[0].motorTorque = 0;
                WC[1].motorTorque = 0;
                WC[2].motorTorque = 0;
                WC[3].motorTorque = 0;
            }
        }
    }

    /// <summary>
    /// Teleports the car to its spawn pose, restarts it from the first waypoint and makes it
    /// runnable again.
    /// </summary>
    public void ResetMe()
    {
        if (Reset)
        {
            transform.position = myoldPostion;
            transform.rotation = myoldRotation;
            currentObj = firstWaypoint;
            IsRunnable = true;
        }
    }

    IEnumerator AccidentCheck()
    {
        yield return new WaitForSeconds(resetTime);

        // Only x and z are compared, rounded to hundredths, so 12.341 and 12.338 both become 12.34
        // and count as no movement.
        double x = Math.Round(transform.position.x, 2);
        double z = Math.Round(transform.position.z, 2);

        double lastX = Math.Round(MyLastPosition.x, 2);
        double lastZ = Math.Round(MyLastPosition.z, 2);

        // This runs whether or not IsRunnable is set, so a car held still by a trigger or at the
        // route's end for a full interval is also reset.
        if (lastX == x && lastZ == z)
        {
            ResetMe();
        }

        // The sample is stored after the comparison, so each check compares against the position
        // from resetTime seconds earlier.
        MyLastPosition = transform.position;
        // Checks again every resetTime seconds.
        StartCoroutine("AccidentCheck");
    }

    public void brakeCar()
    {
        // A very large brake torque on all four wheels with no motor torque holds the car in
        // place.
        WC[0].brakeTorque = 90000;
        WC[1].brakeTorque = 90000;
        WC[2].brakeTorque = 90000;
        WC[3].brakeTorque = 90000;
        WC[0].motorTorque = 0;
        WC[1].motorTorque = 0;
        WC[2].motorTorque = 0;
        WC[3].motorTorque = 0;
    }

    /// <summary>
    /// The player or another AI car entering this trigger stops the car, and leaving it lets the
    /// car run again unless it has passed its last waypoint. This is ignored while rewinding.
    /// </summary>
    public void OnTriggerEnter(Collider other)
    {
        if (!isRewinding)
        {
            if (other.CompareTag("Player") || other.CompareTag("AICar"))
            {
                // Brakes are applied at once rather than waiting for Update's brakeCar call.
                IsRunnable = false;
                brakeCar();
            }
        }
    }
    public void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player") || other.CompareTag("AICar"))
        {
            if (!isRewinding)
            {
                // currentObj < Path.Count is false only after a non-looping route has ended.
                IsRunnable = currentObj < Path.Count;
            }
        }
    }
}

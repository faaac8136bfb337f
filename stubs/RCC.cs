// Stand-in for Realistic Car Controller (the RCC_ classes, a paid asset): no driving model. The
// car's speed is what the driver asks for, and 0 while control or the engine is off; the camera
// and its config hold the values the scripts set.
using System.Collections;
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
    public bool canControl = true;
    public bool engineRunning = true;
    float asked;

    /// <summary>In km/h.</summary>
    public float speed { get => canControl && engineRunning ? asked : 0; set => asked = value; }

    public void KillEngine() => engineRunning = false;

    public void KillOrStartEngine() => engineRunning = !engineRunning;
}

public class RCC_Camera : MonoBehaviour
{
    public static RCC_Camera Instance;
    public GameObject playerCar;
    public float TPSDistance, TPSHeight, TPSPitchAngle;

    void Awake() => Instance = this;

    public void SetTarget(GameObject car) => playerCar = car;

    /// <summary>Follows the first car controller in the scene when none is set.</summary>
    public void GetPlayerCar()
    {
        if (playerCar == null)
            playerCar = FindObjectOfType<RCC_CarControllerV3>()?.gameObject;
    }
}

public class RCC_CameraConfig : MonoBehaviour
{
    public static RCC_CameraConfig Instance;
    public float distance, height;

    void Awake() => Instance = this;

    /// <summary>Applies distance and height to the camera a frame later.</summary>
    public IEnumerator CallWait()
    {
        yield return null;
        RCC_Camera.Instance.TPSDistance = distance;
        RCC_Camera.Instance.TPSHeight = height;
    }
}

public class RCC_SceneManager : MonoBehaviour
{
    public static RCC_SceneManager Instance;
    public RCC_Camera activePlayerCamera;

    void Awake() => Instance = this;
}

public class RCC_Settings
{
    public enum MobileController { TouchScreen, Gyro, SteeringWheel }

    public static readonly RCC_Settings Instance = new RCC_Settings();
    public MobileController mobileController;
}

public class RCC_TruckTrailer : MonoBehaviour
{
}

/// <summary>An on-screen pedal: pressing holds while the finger is down.</summary>
public class RCC_UIController : MonoBehaviour
{
    public bool pressing;
}

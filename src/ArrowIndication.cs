/*
 * Points an indicator arrow at the current objective. In mode 1 the object destroys itself.
 * Otherwise FindTarget waits 0.4 s, targets the NinetyDegreeCam object once in levels 16 to 25,
 * and falls back to CollectTrigger and then Finish_Point. TruckConnected clears targetOBJ and
 * reruns FindTarget, and because OneTime is then false, the fallback chain is used.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ArrowIndication : MonoBehaviour
{
    public GameObject targetOBJ;

    public int CurrentMode;

    public static ArrowIndication Instance;

    bool OneTime;

    private void Start()
    {
        CurrentMode = PlayerPrefs.GetInt("Mode");
        if (CurrentMode == 1)
        {
            Destroy(this.gameObject);
        }
        Instance = this;
        OneTime = true;
        StartCoroutine("FindTarget");
    }

    public IEnumerator FindTarget()
    {
        yield return new WaitForSeconds(0.4f);
        // OneTime limits the camera target to the first search, so later calls skip it.
        if (GameManager.Instance.LevelNo >= 16 && GameManager.Instance.LevelNo <= 25 && OneTime)
        {
            OneTime = false;
            targetOBJ = GameObject.FindGameObjectWithTag("NinetyDegreeCam");
        }
        if (targetOBJ == null)
        {
            targetOBJ = GameObject.FindGameObjectWithTag("CollectTrigger");
            if (targetOBJ==null)
            targetOBJ = GameObject.FindGameObjectWithTag("Finish_Point");
        }
    }

    private void Update()
    {
        if (targetOBJ != null)
        {
            transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, targetOBJ.transform.eulerAngles.z);
            transform.LookAt(targetOBJ.transform);
        }
    }
}

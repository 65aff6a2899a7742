/*
 * Runs passenger drop-off at a stop. When the player vehicle waits in this trigger at speed 1 or
 * less after a pickup, Door slows time, lifts the wheel colliders and opens the door.
 * DropPlaceAdjustAnim then places each tagged passenger at the drop point and sends it walking to
 * the drop destination. GotoDestination lowers the wheels, closes the door, turns the camera back,
 * and either hides the passengers or completes the level. Bool flags set in Start are cleared as
 * stages run, so the one-shot steps happen once although the trigger keeps firing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class PessenegrDrop : MonoBehaviour
{
    public GameObject temp;
    public GameObject LastCharcter;
    public GameObject Player;
    public GameObject[] Pessenger1;
    public GameObject DropPoint;
    public  GameObject  positionPoint;
    public GameObject DropDestination;
    public bool wheelCheck;
    public bool cameraRotation;
    public bool triggerStayCheck;
    public bool pessenger1Check;
    public bool positionRotationCheck;
    public bool AnimationEventBool;
    public static PessenegrDrop instance;
    public float distance;

    // Start is called before the first frame update
    void Start()
    {
        instance = this;
        wheelCheck = true;
        cameraRotation = true;
        triggerStayCheck = true;
        pessenger1Check = true;
        positionRotationCheck = true;
        AnimationEventBool = true;
    }

    // Update is called once per frame
    void Update()
    {
        // Each frame, passengers within 2 units of the DropDestination-tagged object switch to
        // idle.
        for (int i = 0; i < Pessenger1.Length; i++)
        {
            if (Vector3.Distance(Pessenger1[i].transform.position, GameObject.FindGameObjectWithTag("DropDestination").transform.position) <= 2f)
            {
                Pessenger1[i].GetComponent<Animator>().SetBool("IdleAgain", true);
            }
        }
        // PessenegrInBus clears positionRotationCheck; cameraRotation clears as the call is
        // queued, so it is queued once.
        if (!positionRotationCheck && cameraRotation)
        {
            Invoke("CameraRotationCorrection", 2f);
            cameraRotation = false;
        }
    }
    private void OnTriggerStay(Collider col)
    {
        // OnTriggerStay repeats every physics step, so Door restarts while these hold.
        // LevelChecker is set by the pickup trigger, so a drop needs a prior pickup.
        if (col.gameObject.tag == "Player" && RCC_CarControllerV3.instance.speed <= 1 && triggerStayCheck && PessengerPickUp.instance.LevelChecker)
        {
            // When child 4 or 8 of Levels is active, the drop also needs the gas-station flag;
            // otherwise the drop starts straight away.
            if(GameManger.instance.Levels.transform.GetChild(4).gameObject.activeInHierarchy || GameManger.instance.Levels.transform.GetChild(8).gameObject.activeInHierarchy)
            {
                if (GasStationCollisionScripy.GasStationChecker)
                {
                    GameManger.instance.ControlBtns.SetActive(false);
                    temp = GameObject.FindGameObjectWithTag("MainCameraBus");
                    temp.transform.GetChild(0).gameObject.SetActive(true);
                    StartCoroutine(Door());
                    // Clearing this makes the pickup's PessenegrInBus do nothing, so its sit-down
                    // logic cannot fire during the drop.
                    PessengerPickUp.instance.AnimationEventBool = false;
                }
            }
            else
            {
                GameManger.instance.ControlBtns.SetActive(false);
                temp = GameObject.FindGameObjectWithTag("MainCameraBus");
                temp.transform.GetChild(0).gameObject.SetActive(true);
                StartCoroutine(Door());
                PessengerPickUp.instance.AnimationEventBool = false;

            }
        }
    }
    IEnumerator Door()
    {
        // Slowed time also stretches the scaled waits below: each 1 s wait takes about 1.67 s of
        // real time. CameraRotationCorrection sets the time scale back to 1.
        Time.timeScale = 0.6f;
        yield return new WaitForSeconds(1f);
        if (wheelCheck)
        {
            // The colliders are raised once by 0.29; GotoDestination and PessenegrInBus put them
            // back at local zero.
            GameObject.FindGameObjectWithTag("WheelColliders").transform.position += Vector3.up * 0.29f;
            wheelCheck = false;

        }
        yield return new WaitForSeconds(1f);
        Player = GameObject.FindGameObjectWithTag("Player");
        if (pessenger1Check)
        {
            Player.GetComponent<Animator>().SetBool("DoorOpen", true);
        }
        Pessenger1 = GameObject.FindGameObjectsWithTag("Pessenger1");

        // This flag is cleared right away, so only the first Door run starts the drop sequence.
        if (pessenger1Check)
        {
            StartCoroutine(DropPlaceAdjustAnim());
            pessenger1Check = false;
        }

        // These are found after the drop sequence starts, which works because that sequence waits
        // 2 s before reading them.
        DropPoint = GameObject.FindGameObjectWithTag("DropPoint");
        DropDestination = GameObject.FindGameObjectWithTag("DropDestination");
    }
    void BackToIdleCamera()
    {
        GameObject.FindGameObjectWithTag("MainCameraBus").transform.GetChild(0).GetComponent<Animator>().SetBool("RotationPessenger", false);
        GameObject.FindGameObjectWithTag("MainCameraBus").transform.GetChild(0).gameObject.SetActive(false);
        GameManger.instance.ControlBtns.SetActive(true);
    }
    IEnumerator DropPlaceAdjustAnim()
    {
        yield return new WaitForSeconds(2f);
        if (triggerStayCheck)
        {
            // With three passengers the loop takes 2 + 3 × 2 = 8 s of scaled time, one passenger
            // every 2 s.
            for (int i = 0; i < Pessenger1.Length; i++)
            {
                yield return new WaitForSeconds(1.5f);
                Pessenger1[i].transform.position += Vector3.down * 0.25f;
                Pessenger1[i].transform.position += Vector3.right;
                Pessenger1[i].transform.rotation = DropPoint.transform.rotation;
                Pessenger1[i].transform.position = DropPoint.transform.position;
                Pessenger1[i].GetComponent<Animator>().SetBool("SitFalse", true);
                Pessenger1[i].GetComponent<Animator>().SetBool("Sit", false);
                yield return new WaitForSeconds(0.5f);
                // The bus becomes a navmesh obstacle so the walking agents steer around it.
                Player.GetComponent<NavMeshObstacle>().enabled = true;
                Pessenger1[i].GetComponent<NavMeshAgent>().enabled = true;
                Pessenger1[i].GetComponent<NavMeshAgent>().SetDestination(DropDestination.transform.position);
                Pessenger1[i].GetComponent<Animator>().SetBool("WalkAgain", true);
                Pessenger1[i].GetComponent<Animator>().SetBool("WalkOriginal", false);
            }
            Invoke("GotoDestination", 2f);


            // This is cleared only after every passenger is sent, which stops the trigger from
            // restarting Door.
            triggerStayCheck = false;
        }
    }
    /// <summary>
    /// Queued 2 s after the last passenger is sent. CameraRotationCorrection parents the passengers
    /// to the bus, and the loop below unparents them at once.
    /// </summary>
    void GotoDestination() {
        GameObject.FindGameObjectWithTag("WheelColliders").transform.localPosition = Vector3.zero;
        Player.GetComponent<Animator>().SetBool("DoorOpen", false);
        pessenger1Check = false;
        CameraRotationCorrection();
        for(int a=0;a<Pessenger1.Length;a++)
        {
            Pessenger1[a].transform.SetParent(null);
        }
        // When child 7 of Levels is active, the passengers are hidden instead of the level ending.
        if (GameManger.instance.Levels.transform.GetChild(7).gameObject.activeInHierarchy)
        {
            for (int j = 0; j < Pessenger1.Length; j++)
            {
                Pessenger1[j].gameObject.SetActive(false);
            }
        }
        else
        {
            GameManger.instance.LevelComplete();
        }

    }
    /// <summary>
    /// Acts only while AnimationEventBool is set and child 1 of Levels is active. Clearing
    /// positionRotationCheck lets Update queue the camera correction 2 s later.
    /// </summary>
    public void PessenegrInBus()
    {
        if (AnimationEventBool)
        {
            print("PessengerinBusCalled");
            if (GameManger.instance.Levels.transform.GetChild(1).gameObject.activeInHierarchy)
            {
                Player.GetComponent<Animator>().SetBool("DoorOpen", false);
                pessenger1Check = false;
                positionRotationCheck = false;
                for (int i = 0; i < Pessenger1.Length; i++)
                {
                    Pessenger1[i].GetComponent<Animator>().SetBool("Sit", true);
                }
                GameObject.FindGameObjectWithTag("WheelColliders").transform.localPosition = Vector3.zero;
            }
        }
    }

    /// <summary>
    /// Turns the camera; BackToIdleCamera hides it 5 s later and shows the driving controls again.
    /// </summary>
    void CameraRotationCorrection()
    {
        GameObject.FindGameObjectWithTag("MainCameraBus").transform.GetChild(0).GetComponent<Animator>().SetBool("RotationPessenger", true);
        Invoke("BackToIdleCamera", 5f);
        for (int i = 0; i < Pessenger1.Length; i++)
        {
            Pessenger1[i].transform.SetParent(Player.transform);
        }
        cameraRotation = false;
        Time.timeScale = 1f;
    }
}

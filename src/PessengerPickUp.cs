/*
 * Runs passenger pickup at a stop. When the player vehicle waits in this trigger at speed 1 or
 * less, Door slows time, lifts the wheel colliders, opens the door and sends the tagged passengers
 * walking by NavMeshAgent to the destination. Update then seats arrived passengers on the
 * Positions children. Once the Pessenger1Bus object has no children, Update closes the door and
 * queues a camera turn, which restores time, returns the controls and disables this component.
 * LevelChecker, set on entry, lets the drop trigger work later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class PessengerPickUp : MonoBehaviour
{
    public GameObject temp;
    public GameObject LastCharcter;
    public GameObject Player;
    public  GameObject[] Pessengers;
    public GameObject[] Pessenger1;
    public GameObject Postions;
    public GameObject Destination;
    public GameObject positionPoint;
    public bool wheelCheck;
    public bool cameraRotation;
    public bool triggerStayCheck;
    public bool pessenger1Check;
    public bool positionRotationCheck;
    public bool AnimationEventBool;
    public bool LevelChecker;
    public static PessengerPickUp instance;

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
        // While the holder has no children, this repeats every frame, and clearing
        // positionRotationCheck arms the camera correction below.
        if (GameObject.FindGameObjectWithTag("Pessenger1Bus").transform.childCount == 0)
        {
            Player.GetComponent<Animator>().SetBool("DoorOpen", false);
            pessenger1Check = false;
            positionRotationCheck = false;
            GameObject.FindGameObjectWithTag("WheelColliders").transform.localPosition = Vector3.zero;
        }
        // Passenger a takes child a of Positions, so Positions needs at least as many children as
        // Pessengers. Once WalkOriginal is set and that walk state has ended, the passenger is
        // snapped to its seat and sits, again on every later frame.
        for (int a = 0; a < Pessengers.Length; a++)
        {
            if (Pessengers[a].GetComponent<Animator>().GetBool("WalkOriginal"))
            {
                if (!Pessengers[a].GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("WalkingOriginal"))
                {
                    Pessengers[a].transform.position = GameObject.FindGameObjectWithTag("Positions").transform.GetChild(a).position;
                    Pessengers[a].transform.rotation = GameObject.FindGameObjectWithTag("Positions").transform.GetChild(a).rotation;
                    Pessengers[a].GetComponent<Animator>().SetBool("Sit", true);
                }
            }
        }
        if (!positionRotationCheck && cameraRotation)
        {
            Invoke("CameraRotationCorrection", 2f);
            cameraRotation = false;
        }
    }
    private void OnTriggerStay(Collider col)
    {
        // OnTriggerStay repeats every physics step, so Door restarts until an arriving passenger
        // clears triggerStayCheck.
        if (col.gameObject.tag == "Player" && RCC_CarControllerV3.instance.speed <= 1 && triggerStayCheck)
        {
            GameManger.instance.ControlBtns.SetActive(false);
            temp = GameObject.FindGameObjectWithTag("MainCameraBus");
            temp.transform.GetChild(0).gameObject.SetActive(true);
            StartCoroutine(Door());
            LevelChecker = true;
        }
    }
    IEnumerator Door()
    {
        Time.timeScale = 0.6f;
        yield return new WaitForSeconds(1f);
        if (wheelCheck)
        {
            GameObject.FindGameObjectWithTag("WheelColliders").transform.position += Vector3.up * 0.29f;
            wheelCheck = false;
            // When child 9 of Levels is active, the first pair of guide arrows is hidden and the
            // second pair shown.
            if (GameManger.instance.Levels.transform.GetChild(9).gameObject.activeInHierarchy)
            {
                GameObject.FindGameObjectWithTag("Arrows").transform.GetChild(0).gameObject.SetActive(false);
                GameObject.FindGameObjectWithTag("Arrows").transform.GetChild(1).gameObject.SetActive(false);
                GameObject.FindGameObjectWithTag("Arrows2").transform.GetChild(1).gameObject.SetActive(true);
                GameObject.FindGameObjectWithTag("Arrows2").transform.GetChild(0).gameObject.SetActive(true);
            }
        }
        yield return new WaitForSeconds(1f);
        Player = GameObject.FindGameObjectWithTag("Player");
        if (pessenger1Check)
        {
            Player.GetComponent<Animator>().SetBool("DoorOpen", true);
        }
        Pessenger1 = GameObject.FindGameObjectsWithTag("Pessenger1");
        // Walk and the destination are set again on every Door run until a passenger arrives.
        if (triggerStayCheck)
        {
            for (int a = 0; a < Pessenger1.Length; a++)
            {
                Pessenger1[a].GetComponent<Animator>().SetBool("Walk", true);
            }
        }
        Destination = GameObject.FindGameObjectWithTag("Destination");
        positionPoint = GameObject.FindGameObjectWithTag("P1Position");
        if (triggerStayCheck)
        {
            for (int i = 0; i < Pessenger1.Length; i++)
            {
                Pessenger1[i].GetComponent<NavMeshAgent>().SetDestination(Destination.transform.position);
            }
        }

        // A passenger within 0.5 units of the destination stops its agent and switches to
        // WalkOriginal, which Update later turns into a seat. It is parented to the bus only while
        // positionRotationCheck is still set.
        if (pessenger1Check)
        {
            for (int a = 0; a < Pessengers.Length; a++)
            {
                if (Vector3.Distance(Pessengers[a].transform.position, Destination.transform.position) <= 0.5f)
                {
                    if (positionRotationCheck)
                    {
                        Pessengers[a].transform.rotation = Destination.transform.rotation;
                        Pessengers[a].transform.SetParent(Player.transform);
                    }
                    Pessengers[a].GetComponent<Animator>().SetBool("WalkOriginal", true);
                    Pessengers[a].GetComponent<Animator>().SetBool("Walk", false);
                    Pessengers[a].GetComponent<NavMeshAgent>().enabled = false;
                    // This is cleared on the first arrival, so later trigger stays start no new
                    // Door runs.
                    triggerStayCheck = false;
                }
            }
        }
    }
    /// <summary>
    /// Reached 5 s after CameraRotationCorrection. The camera object is hidden 0.1 s after its
    /// rotation flag is cleared, and disabling the component stops Update.
    /// </summary>
    void BackToIdleCamera()
    {
        GameObject.FindGameObjectWithTag("MainCameraBus").transform.GetChild(0).GetComponent<Animator>().SetBool("RotationPessenger", false);
        Invoke("CameraTemp", 0.1f);
        GameManger.instance.ControlBtns.SetActive(true);
        enabled = false;
    }
    void CameraTemp()
    {
        GameObject.FindGameObjectWithTag("MainCameraBus").transform.GetChild(0).gameObject.SetActive(false);
    }
    /// <summary>
    /// Closes the door, seats the passengers and lowers the wheels. Clearing positionRotationCheck
    /// makes Update queue the camera correction.
    /// </summary>
    public void PessenegrInBus()
    {
        // Cleared by the drop once it begins, so the animation event then changes nothing.
        if (AnimationEventBool)
        {
            Player.GetComponent<Animator>().SetBool("DoorOpen", false);
            pessenger1Check = false;
            positionRotationCheck = false;
            for (int b = 0; b < Pessenger1.Length; b++)
            {
                Pessenger1[b].GetComponent<Animator>().SetBool("Sit", true);
            }
            GameObject.FindGameObjectWithTag("WheelColliders").transform.localPosition = Vector3.zero;
        }
    }
    void CameraRotationCorrection()
    {
        GameObject.FindGameObjectWithTag("MainCameraBus").transform.GetChild(0).GetComponent<Animator>().SetBool("RotationPessenger", true);
        Invoke("BackToIdleCamera", 5f);
       
        cameraRotation = false;
        // This undoes the 0.6 time scale set in Door.
        Time.timeScale = 1f;
    }
}

/*
 * Shows a three-stage control hint: the left joystick until the car moves, the right joystick
 * until it turns, then the parking place until SetEnd is called. The hints are child objects found
 * by name, and isMove, isRotation and isEnd record progress so Update checks one stage per frame
 * in order. Finishing stores a PlayerPrefs flag, and Start skips the hints when that flag is set
 * or in Timed mode.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class UserGuide1 : MonoBehaviour {
    Transform LeftJoystick;
    Transform RightJoystick;
    Transform ParkingPlace;

    public GameObject PlayerCar;
    private Vector3 CarPosition;
    private Quaternion CarRotation;
    private Player MPlayer;

    private int isFinish = -1;
    private int isMove = -1;
    private int isRotation = -1;
    private int isEnd = -1;

    // Use this for initialization
    void Start () {
        // The children must carry exactly these names.
        LeftJoystick = transform.FindChild("LeftJoystick");
        RightJoystick = transform.FindChild("RightJoystick");
        ParkingPlace = transform.FindChild("ParkingPlace");

        CarPosition = PlayerCar.transform.position;
        CarRotation = PlayerCar.transform.rotation;
        isFinish = PlayerPrefs.GetInt("isFinish", -1);
        MPlayer = PlayerCar.GetComponent<Player>();
        // Returning early leaves the children as the scene set them.
        if (isFinish == 1)
            return;
        isFinish = PlayerPrefs.GetString("GameMode") == "Timed" ? 1 : -1;
        if (isFinish == 1)
            return;
        // Both branches give the same state: only the left joystick hint visible.
        if (!Application.isMobilePlatform)
        {
            LeftJoystick.gameObject.SetActive(true);
            RightJoystick.gameObject.SetActive(false);
            ParkingPlace.gameObject.SetActive(false);
        }
        else
        {
            LeftJoystick.gameObject.SetActive(true);
            RightJoystick.gameObject.SetActive(false);
            ParkingPlace.gameObject.SetActive(false);
        }

    }

    // Update is called once per frame
    void Update () {
        if (isFinish != 1)
        {
            if (isMove != 1)
            {
                Vector3 pos = PlayerCar.transform.position;
                // Counts a move of more than one unit on x or y from the start position.
                if (Mathf.Abs(CarPosition.x - pos.x) > 1 || Mathf.Abs(CarPosition.y - pos.y) > 1)
                {
                    LeftJoystick.gameObject.SetActive(false);
                    RightJoystick.gameObject.SetActive(true);
                    isMove = 1;
                }
            }
            else if (isRotation != 1)
            {
                Quaternion rot = PlayerCar.transform.rotation;
                // Exact comparison of only the z component; isRotation is set right after, so the
                // coroutine starts once.
                if (CarRotation.z != rot.z)
                {
                    StartCoroutine(HideRightJoyStick());
                    isRotation = 1;
                }
            }else if(isEnd == 1)
            {
                ParkingPlace.gameObject.SetActive(false);
                isFinish = 1;
                PlayerPrefs.SetInt("isFinish", 1);
            }
        }
    }

    /// <summary>
    /// Marks the end reached (the car is parked); Update then ends the guide.
    /// </summary>
    public void SetEnd () {
        isEnd = 1;
    }

    IEnumerator HideRightJoyStick()
    {
        // Keeps the right joystick hint up for three seconds; the parking place hint then appears
        // unless the end was already reached.
        yield return new WaitForSeconds(3.0f);
        RightJoystick.gameObject.SetActive(false);
        if (isEnd != 1)
        {
            ParkingPlace.gameObject.SetActive(true);    
        }
    }
}

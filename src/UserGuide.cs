/*
 * Walks the player through a sequence of guide objects, showing one at a time. ObjectIndex keeps
 * one flag per guide object (-1 until done, 1 after), and getIndex treats the first unset flag as
 * the current step. Update completes step 0 when the car moves and step 2 when it turns; other
 * steps wait for SetIndex calls. The guide is skipped in Timed mode, and once past step 5 a
 * PlayerPrefs flag hides it in later runs.
 */
using UnityEngine;

public class UserGuide : MonoBehaviour
{
    public GameObject PlayerCar;
    /// <summary>
    /// Captured once in Start as the baseline for detecting movement and turning.
    /// </summary>
    private Vector3 CarPosition;
    private Quaternion CarRotation;

    public Transform[] GuideObject;
    public int[] ObjectIndex;
    private int index = 0;
    private int isFinish = -1;
    public int pre_index = -1;

    // Use this for initialization
    void Start()
    {
        CarPosition = PlayerCar.transform.position;
        CarRotation = PlayerCar.transform.rotation;
        // initIndex runs before this check so ObjectIndex is sized even when Start returns early.
        isFinish = PlayerPrefs.GetInt("isFinish1", -1);
        initIndex();
        if (isFinish == 1)
        {
            HideAllGuideObject();
            return;
        }
        isFinish = PlayerPrefs.GetString("GameMode") == "Timed"?1:-1;
        if (isFinish == 1)
        {
            HideAllGuideObject();
            return;
        }
        showGuideObject(0);
    }

    // Update is called once per frame
    void Update()
    {
        if (isFinish != 1)
        {
            index = getIndex();
            if (index == 0)
            {
                Vector3 pos = PlayerCar.transform.position;
                // Only x and y count, against the start position, so moving more than half a unit
                // on either axis completes step 0.
                if (Mathf.Abs(CarPosition.x - pos.x) > 0.5f || Mathf.Abs(CarPosition.y - pos.y) > 0.5f)
                {
                    SetIndex(index);
                }
            }
            else if (index == 2)
            {
                Quaternion rot = PlayerCar.transform.rotation;
                // Exact comparison of just the quaternion's z component, so any change to it
                // counts as turning.
                if (CarRotation.z != rot.z)
                {
                    SetIndex(index);
                }
            }
            else if (index > 5)
            {
                isFinish = 1;
                PlayerPrefs.SetInt("isFinish1", 1);
            }
        }
    }

    public void HideAllGuideObject()
    {
        foreach (Transform obj in GuideObject)
            obj.gameObject.SetActive(false);
    }

    private void showGuideObject(int index)
    {
        if (isFinish == 1)
            return;

        foreach (Transform obj in GuideObject)
            obj.gameObject.SetActive(false);
        GuideObject[index].gameObject.SetActive(true);
    }

    private void showGuideObject()
    {
        if (isFinish == 1)
            return;

        foreach (Transform obj in GuideObject)
            obj.gameObject.SetActive(false);
        int index = getIndex();
        // When every flag is set, getIndex returns the array length and no object is shown.
        if (index < GuideObject.Length)
            GuideObject[index].gameObject.SetActive(true);
    }



    private int getIndex()
    {
        // Returns the first position whose flag is not positive, or the length if all are set;
        // flags {1, 1, -1, -1} give 2.
        int i = 0;
        for (i = 0; i < ObjectIndex.Length; i++)
        {
            if (ObjectIndex[i] <= 0)
                break;
        }
        return i;
    }

    private void initIndex()
    {
        int n = GuideObject.Length;
        ObjectIndex = new int[n];
        for (int i = 0; i < n; i++)
        {
            ObjectIndex[i] = -1;
        }
    }
    
    public void SetIndex(int index)
    {
        // Marks a step without checking that it is the current one; the redraw shows whichever
        // step is first unset.
        ObjectIndex[index] = 1;
        showGuideObject();
    }

}

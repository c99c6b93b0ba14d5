/*
 * Detects a win when any listed object stays close to this transform, and optionally aligned with
 * it, for longer than checkTime seconds. Each frame Update checks the objects in order; a
 * qualifying one calls Win, which adds the frame time to t, and a frame in which none qualifies
 * resets t through CheckOut. Once t passes checkTime, isWin is set, which stops all further
 * checks, and RopeCamera.instance.WinPlay is called.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameWinPointDetector : MonoBehaviour
{
    public static GameWinPointDetector instance;
    public float WinAngle = 20;
    public float WInDistance = 2;
    public bool needAngle = true;
    public bool needAngle4 = false;
    public List<GameObject> objs;
    public bool isWin = false;
    public float checkTime = 1;
    public float t = 0;
    // Start is called before the first frame update
    void Start()
    {
        instance = this;
    }

    // Update is called once per frame
    void Update()
    {
        if (isWin == true)
            return;

        // Only the first qualifying object in a frame adds time, so the timer counts frames with
        // any match, not time per object.
        for (int i=0;i< objs.Count;i++)
        {
            float dis = Vector3.Distance(objs[i].transform.position, transform.position);
            if (dis < WInDistance)
            {
                if (needAngle == true)
                {
                    // Compares the two right axes; with WinAngle 20, an object tilted 15 degrees
                    // passes and one tilted 25 degrees does not.
                    float angle = Vector3.Angle(objs[i].transform.right, transform.right);
                    if (angle < WinAngle)
                    {
                        Win();
                        return;
                    }

                }
                else
                {
                    if (needAngle4 == true)
                    {
                        // Tests this right axis against four directions of the object, so any of
                        // four rotations 90 degrees apart can match.
                        List<float> angles = new List<float>();
                        angles.Add(Vector3.Angle(objs[i].transform.right, transform.right));
                        angles.Add(Vector3.Angle(objs[i].transform.up, transform.right));
                        angles.Add(Vector3.Angle(-objs[i].transform.up, transform.right));
                        angles.Add(Vector3.Angle(-objs[i].transform.right, transform.right));

                        for (int l=0;l< angles.Count;l++)
                        {
                            if (angles[l] < WinAngle)
                            {
                                Win();
                                return;
                            }
                        }
                    }
                    else
                    {
                        // With neither angle option set, being within WInDistance is enough.
                        Win();
                        return;
                    }
                  
                }
            }
        }
        CheckOut();
    }

    public void Win()
    {
        // Accumulates real frame time, so with checkTime 1 a match must hold for just over a
        // second of consecutive frames.
        t += Time.deltaTime;     
        Debug.Log(t);
        if (t > checkTime)
        {
            isWin = true;

            RopeCamera.instance.WinPlay();

            Debug.Log("win");
        }
    }

    public void CheckOut()
    {
        t = 0;
    }
}

/*
 * Models one rope from a fixed start point to this object, which is placed on the body the rope
 * attached to. Creat sets the endpoints, the rest length and a separate collider holder object.
 * Each Update then pulls that body toward start with a spring force while the rope is longer than
 * targetLong, and redraws both line renderers. The two setters change targetLong only within
 * MinExpectation and MaxExpectation.
 */
using UnityEngine;
using DG.Tweening;

public class RopeLineObj : MonoBehaviour
{
    /// <summary>
    /// 抽搐力度
    /// </summary>
    public float x = 5;
    public bool init = false;
    public Vector2 start;
    public Vector2 end
    {
        get
        {
            // The end is wherever this object is now, so it follows the attached body as it moves.
            return transform.position;
        }
    }
    public Rigidbody2D parentBody;
    public float targetLong;
    public LineRenderer lineR;
    public GameObject parantObj;
    public float MaxExpectation = 10;
    public float MinExpectation = 1;
    public float currLong
    {
        get
        {
            return Vector2.Distance(start, end);
        }
    }


    public GameObject startW;
    public LineColliderUpdater myColliderUpdater;
    public LineRenderer LineSelectRenderer;
    public void Creat(GameObject parantObj, Vector3 start, Vector3 end)
    {
        init = true;
        if (parantObj != null)
        {
            parentBody = parantObj.GetComponent<Rigidbody2D>();
            // Parenting to the hit object makes this end point move with that body.
            this.transform.parent = parantObj.transform;
            this.transform.position = end;
        }
        this.start = start;
        startW.SetActive(true);
        startW.transform.position = start;

        this.startDirection = (end - start).normalized;
        targetLong = Vector2.Distance(start, end);
        // The rest length starts 2 units shorter than the spawned length, so e.g. a 6-unit rope
        // aims for 4 and pulls at once when attached to a body.
        targetLong -= 2;
        // The collider holder is a separate root object, so removing a rope must destroy it as
        // well.
        GameObject colliderHolder = new GameObject();

        myColliderUpdater = colliderHolder.AddComponent<LineColliderUpdater>();
        myColliderUpdater.lineRenderer = lineR;
        myColliderUpdater.SelectRenderer = LineSelectRenderer.gameObject;
        myColliderUpdater.lineObj = this;
        this.gameObject.SetActive(true);

    }

    Vector3 startDirection;
    // Update is called once per frame
    void Update()
    {
        if (init)
        {
            
            // The spring only pulls and never pushes: e.g. x 5, length 6 and target 4 give a force
            // of 10 toward start, applied at the end point.
            if (parentBody != null && targetLong < currLong)
            {
                Vector2 force = x * (currLong - targetLong) * (start - end).normalized;
                parentBody.AddForceAtPosition(force, end);
            }
            
            Vector2 normal = (end - start).normalized;
            lineR.positionCount = 2;
            // Extends the drawn end half a unit past the attachment along the rope direction.
            Vector3[] positions = new Vector3[] { start, end + normal * 0.5f };
            lineR.SetPositions(positions);
            LineSelectRenderer.positionCount = 2;
            LineSelectRenderer.SetPositions(positions);
            startW.transform.position = start;
            // Keeps the start marker facing the direction the rope was first cast in, not its
            // current direction.
            startW.transform.right = startDirection;
        }
    }

    public void SetExceptation(float strength)
    {
        float willLong = targetLong + strength;
        
        // e.g. target 9 plus strength 3 is clamped to 10 with the default limits.
        willLong = Mathf.Clamp(willLong, MinExpectation, MaxExpectation);
        targetLong = willLong;

    }

    public void SetTartgetLong(float willLong)
    {
        willLong = Mathf.Clamp(willLong, MinExpectation, MaxExpectation);
        targetLong = willLong;
    }
}

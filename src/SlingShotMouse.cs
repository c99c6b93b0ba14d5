/*
 * Simulates a hanging rope between StartPoint and EndPoint with Verlet integration and draws it
 * through a LineRenderer. Start lays out segmentLength points straight down from StartPoint. Each
 * FixedUpdate moves every free point by its last displacement plus gravity, then runs 50
 * constraint passes that pin both ends and pull neighbouring points back to ropeSegLen apart.
 * While the left button is held, the point at the mouse's horizontal fraction between the ends is
 * dragged to the cursor, and the right button moves EndPoint to the cursor.
 */
using System.Collections.Generic;
using UnityEngine;

public class SlingShotMouse : MonoBehaviour
{
    public Transform StartPoint;
    public Transform EndPoint;

    LineRenderer lineRenderer;
    List<RopeSegment> ropeSegments = new List<RopeSegment>();
    /// <summary>
    /// 35 points 0.25 apart give a rest length of 8.5 units.
    /// </summary>
    float ropeSegLen = 0.25f;
    int segmentLength = 35;
    float lineWidth = 0.1f;

    bool moveToMouse;
    Vector3 mousePositionWorld;
    int indexMousePos;

    void Start()
    {
        lineRenderer = GetComponent<LineRenderer>();
        Vector3 ropeStartPoint = StartPoint.position;

        for (int i = 0; i < segmentLength; i++)
        {
            ropeSegments.Add(new RopeSegment(ropeStartPoint));
            ropeStartPoint.y -= ropeSegLen;
        }
    }

    void Update()
    {
        DrawRope();

        if (Input.GetMouseButtonDown(0))
        {
            moveToMouse = true;
        }
        else if (Input.GetMouseButtonUp(0))
        {
            moveToMouse = false;
        }

        if (Input.GetMouseButtonDown(1))
        {
            // A z of 10 sets the distance in front of the camera used for the conversion.
            EndPoint.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10.0f));
        }

        Vector3 mousePos = Input.mousePosition;
        float xA = StartPoint.position.x;
        float xB = EndPoint.position.x;
        mousePositionWorld = Camera.main.ScreenToWorldPoint(new Vector3(mousePos.x, mousePos.y, 10.0f));
        // Fraction of the way from StartPoint to EndPoint in x; e.g. with start 0, end 10 and the
        // cursor at 3 this is 0.3, giving index 10 (35 × 0.3 = 10.5, truncated). At or left of the
        // start, the previous index is kept.
        float xC = (mousePositionWorld.x - xA) / (xB - xA);

        if (xC > 0)
        {
            indexMousePos = (int)(segmentLength * xC);
        }
    }

    private void FixedUpdate()
    {
        Simulate();
    }

    void Simulate()
    {
        Vector2 gravityForce = new Vector2(0, -1f);

        // Starts at 1 because the first point is pinned; the last point is integrated too, but
        // each constraint pass overwrites it.
        for (int i = 1; i < segmentLength; i++)
        {
            RopeSegment segment = ropeSegments[i];
            // Velocity is implicit in the difference between the current and previous positions.
            Vector2 velocity = segment.posNow - segment.posOld;
            segment.posOld = segment.posNow;
            segment.posNow += velocity;
            // Adds a downward shift of fixedDeltaTime per step, e.g. 0.02 units at 0.02 s, which
            // then builds up through the velocity term.
            segment.posNow += gravityForce * Time.fixedDeltaTime;
            ropeSegments[i] = segment;
        }

        // More passes make the rope stiffer; each pass relaxes every neighbour pair once.
        for (int i = 0; i < 50; i++)
        {
            ApplyConstraint();
        }
    }

    void ApplyConstraint()
    {
        RopeSegment firstSegment = ropeSegments[0];
        // Both ends are pinned again in every pass, so relaxation cannot move them.
        firstSegment.posNow = StartPoint.position;
        ropeSegments[0] = firstSegment;

        RopeSegment endSegment = ropeSegments[ropeSegments.Count - 1];
        endSegment.posNow = EndPoint.position;
        ropeSegments[ropeSegments.Count - 1] = endSegment;

        for (int i = 0; i < segmentLength - 1; i++)
        {
            RopeSegment firstSeg = ropeSegments[i];
            RopeSegment secondSeg = ropeSegments[i + 1];

            float dist = (firstSeg.posNow - secondSeg.posNow).magnitude;
            // error is the unsigned gap, and the direction chosen below gives it a sign, so
            // stretched pairs move together and compressed pairs move apart.
            float error = Mathf.Abs(dist - ropeSegLen);
            Vector2 changeDir = Vector2.zero;

            if (dist > ropeSegLen)
            {
                changeDir = (firstSeg.posNow - secondSeg.posNow).normalized;
            }
            else if (dist < ropeSegLen)
            {
                changeDir = (secondSeg.posNow - firstSeg.posNow).normalized;
            }

            Vector2 changeAmount = changeDir * error;
            // The pinned first point is not moved, so its neighbour takes the whole correction.
            if (i != 0)
            {
                firstSeg.posNow -= changeAmount * 0.5f;
                ropeSegments[i] = firstSeg;
                secondSeg.posNow += changeAmount * 0.5f;
                ropeSegments[i + 1] = secondSeg;
            }
            else
            {
                secondSeg.posNow += changeAmount;
                ropeSegments[i + 1] = secondSeg;
            }

            // The dragged pair is snapped onto the cursor after its correction. The index must
            // leave room for the pinned ends, so with 35 points only indices 1 to 32 can be
            // dragged.
            if (moveToMouse && indexMousePos > 0 && indexMousePos < segmentLength - 2 && i == indexMousePos)
            {         
                RopeSegment firstSegMouse = ropeSegments[i];
                RopeSegment secondSegMouse = ropeSegments[i + 1];
                firstSegMouse.posNow = new Vector2(mousePositionWorld.x, mousePositionWorld.y);
                secondSegMouse.posNow = new Vector2(mousePositionWorld.x, mousePositionWorld.y);
                ropeSegments[i] = firstSegMouse;
                ropeSegments[i + 1] = secondSegMouse;               
            }
        }
    }

    void DrawRope()
    {
        lineRenderer.startWidth = lineWidth;
        lineRenderer.endWidth = lineWidth;

        // Copies the Vector2 positions into a Vector3 array, with z 0, for the renderer.
        Vector3[] ropePositions = new Vector3[segmentLength];
        for (int i = 0; i < segmentLength; i++)
        {
            ropePositions[i] = ropeSegments[i].posNow;
        }

        lineRenderer.positionCount = ropePositions.Length;
        lineRenderer.SetPositions(ropePositions);
    }

    /// <summary>
    /// A struct, so list entries are copied out, changed and written back, as every loop above
    /// does.
    /// </summary>
    public struct RopeSegment
    {
        public Vector2 posNow;
        public Vector2 posOld;

        public RopeSegment(Vector2 pos)
        {
            posNow = pos;
            posOld = pos;
        }
    }
}

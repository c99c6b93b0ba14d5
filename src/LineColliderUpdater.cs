/*
 * Keeps a trigger box on the Rope layer aligned each frame with the line renderer's first two
 * points, and toggles a separate selection object on request.
 */
using UnityEngine;

public class LineColliderUpdater : MonoBehaviour
{
    private BoxCollider2D lineCollider;
    public LineRenderer lineRenderer;
    public GameObject SelectRenderer;
    public RopeLineObj lineObj;
    void Start()
    {
        lineCollider = gameObject.AddComponent<BoxCollider2D>();
        lineCollider.isTrigger = true;
        gameObject.layer = LayerMask.NameToLayer("Rope");
    }
    void Update()
    {
        updateBoxCollider();
    }
    private void updateBoxCollider()
    {
        if (lineRenderer != null)
        {
            Vector3 StartPoint = lineRenderer.GetPosition(0);
            Vector3 EndPoint=lineRenderer.GetPosition(1);
            // The centre sits at the midpoint and the right axis runs along the segment; points
            // (0,0) and (3,4) give centre (1.5,2) and size (5,1).
            transform.position = new Vector2((StartPoint.x + EndPoint.x) / 2, (StartPoint.y + EndPoint.y) / 2);
            transform.right = EndPoint - StartPoint;
            float distance = Mathf.Sqrt(Mathf.Pow(StartPoint.x - EndPoint.x, 2) + Mathf.Pow(StartPoint.y - EndPoint.y, 2));
            // Height stays one unit whatever the line's width.
            lineCollider.size = new Vector2(distance, 1);
        }
    }
    public void SelectLine(bool isshow)
    {
        SelectRenderer.SetActive(isshow);
    }
}

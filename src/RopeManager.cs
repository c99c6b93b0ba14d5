/*
 * Handles the player's rope input each frame: a drag from a collider tagged StartRopeWall creates
 * a rope, dragging an existing rope changes its rest length, and a double tap removes one. Awake
 * registers this manager as instance and clears GameWinPointDetector.instance. CreateLine runs
 * first but is skipped while a rope is being dragged. Ropes are kept in list, oldest first, with
 * at most maxCount alive, and a new one beyond that replaces the oldest. CurrentSceneIndex here is
 * a level number that picks special handling for newly hit boxes.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class RopeManager : MonoBehaviour
{
    public static RopeManager instance;

    public GameObject ropeObj;
    /// <summary>
    /// Scale from drag distance to rest-length change; with 0.5, dragging 2 units along the rope
    /// changes its rest length by 1.
    /// </summary>
    public float dragK = 0.5f;

    private ControllerState controllerState;
    private Vector3 preSelectMousePosition;
    private Vector3 positiveDirection;
    private RopeLineObj preSelectObj;
    public GameWinPointDetector pointDetector;

    /// <summary>
    /// Level number read by handleSceneSpecial; it is separate from the scene manager's index and
    /// becomes -1 after level 5 handles its first rope.
    /// </summary>
    public int CurrentSceneIndex=1;

    public Vector3 start;
    public GameObject arrowObj;//箭头
    public bool isDragStart = false;

    public LayerMask mask;
    /// <summary>
    /// Rest length of the selected rope at press time; each drag frame is measured from this value,
    /// so changes do not accumulate frame by frame.
    /// </summary>
    public float bufftargetLong;
    public LineColliderUpdater buffColliderUpdate;

    /// <summary>
    /// Cross marker shown where a rope is refused.
    /// </summary>
    public GameObject x;
    public int count
    {
        get
        {
            return list.Count;
        }
    }
    public List<RopeLineObj> list = new List<RopeLineObj>();
    public int maxCount = 3;
    public bool isCanCreatRope
    {
        get
        {
            if (count < maxCount)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        set
        {
            // The value follows count and maxCount, so an assignment changes nothing.
        }
    }

    public bool isDragLine;

    private void Awake()
    {
        instance = this;

        // Clears the static detector reference; the detector assigns it again in its own Start.
        GameWinPointDetector.instance = null;
    }

    // Update is called once per frame
    void Update()
    {
        handlePlayerInput();
    }

    private float t = 0;
    Collider2D clickCollider2 = null;
    void handlePlayerInput()
    {
        CreateLine();

        Collider2D hitCollider = null;

        // Hides every highlight except the one for the rope being dragged, then highlights the
        // rope under the cursor, so a hover highlight lasts only while the cursor stays on the
        // rope.
        for (int i=0;i<list.Count;i++)
        {
            if(buffColliderUpdate!=null)
            {
                if (buffColliderUpdate.SelectRenderer != list[i].LineSelectRenderer.gameObject)
                {
                    list[i].LineSelectRenderer.gameObject.SetActive(false);
                }
            }
            else
            {
                list[i].LineSelectRenderer.gameObject.SetActive(false);
            }
            
        }
        hitCollider = Physics2D.OverlapPoint(Camera.main.ScreenToWorldPoint(Input.mousePosition));

        if (hitCollider != null && hitCollider.gameObject.layer == LayerMask.NameToLayer("Rope"))
        {
            hitCollider.transform.GetComponent<LineColliderUpdater>().SelectLine(true);
        }



        if (Input.GetMouseButtonDown(0))
        {

            // Selection records the press point, the rope's current direction and its rest length,
            // so that later drag frames are measured from this press.
            hitCollider = Physics2D.OverlapPoint(Camera.main.ScreenToWorldPoint(Input.mousePosition));
            if (hitCollider != null && hitCollider.gameObject.layer == LayerMask.NameToLayer("Rope"))
            {
                controllerState = ControllerState.SelectLine;
                LineColliderUpdater colliderUpdater = hitCollider.transform.GetComponent<LineColliderUpdater>();
                buffColliderUpdate = hitCollider.transform.GetComponent<LineColliderUpdater>();
                preSelectMousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                preSelectMousePosition.z = 0;
                // Points from the drawn end toward start, so moving the mouse toward start counts
                // as positive.
                positiveDirection = colliderUpdater.lineRenderer.GetPosition(0) - colliderUpdater.lineRenderer.GetPosition(1);
                preSelectObj = colliderUpdater.lineObj;
                bufftargetLong = preSelectObj.targetLong;
                Debug.Log("hit");
            }
            else
            {
                Debug.Log("null");
            }
        }
        if (Input.GetMouseButton(0))
        {
            if (controllerState == ControllerState.SelectLine&& preSelectObj!=null)
            {
                // The direction is refreshed every frame because the attached end moves.
                positiveDirection = buffColliderUpdate.lineRenderer.GetPosition(0) - buffColliderUpdate.lineRenderer.GetPosition(1);
                calculateExpectation(preSelectObj);
                // Called on every held frame; the loop guard in PlayEffectMusic keeps the clip
                // from restarting.
                GameSceneManager.Instance.PlayEffectMusic(MusicName.拉扯循环音效,true);
            }
        }

        if (Input.GetMouseButtonUp(0))
        {

            // Release ends any selection and stops the pull loop, whether or not a rope was
            // selected.
            controllerState = ControllerState.Null;
            preSelectObj = null;
            buffColliderUpdate = null;
            GameSceneManager.Instance.OverStringEffectMusic();
        }
       
        // A double tap on a rope cuts it; this path reads touches only, not the mouse.
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                if (Input.GetTouch(0).tapCount == 2)
                {
                    hitCollider = Physics2D.OverlapPoint(Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position));
                    if (hitCollider != null && hitCollider.gameObject.layer == LayerMask.NameToLayer("Rope"))
                    {
                        LineColliderUpdater colliderUpdater = hitCollider.transform.GetComponent<LineColliderUpdater>();
                        cutLine(colliderUpdater.lineObj);
                    }
                }
            }
        }
    }

    void cutLine(RopeLineObj lineObj)
    {
        // The collider holder is destroyed first because it is a separate root object. The rope is
        // removed from the list before its own object is destroyed.
        DestroyImmediate(lineObj.myColliderUpdater.gameObject);
        list.Remove(lineObj);
        DestroyImmediate(lineObj.gameObject);

        GameSceneManager.Instance.PlayEffectMusic(MusicName.蛛丝绷断音效);
    }

    void CreateLine()
    {
        if (controllerState == ControllerState.SelectLine)
        {
            return;
        }
        if (Input.GetMouseButtonDown(0))
        {
            Collider2D pressedCollider = Physics2D.OverlapPoint(Camera.main.ScreenToWorldPoint(Input.mousePosition));

            // Only a press on a collider tagged StartRopeWall starts a drag, and the start point
            // is flattened to z 0.
            if (pressedCollider != null&&pressedCollider.CompareTag("StartRopeWall"))
            {
                isDragStart = true;
                start = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                start.z = 0;
            }
        }

        if (isDragStart)
        {
            Vector3 end = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            end.z = 0;
            // Under 0.1 units the drag counts as a click: the arrow hides, and on release no rope
            // is cast.
            if (Vector2.Distance(end, start) > 0.1f)
            {
                arrowObj.transform.position = start;
                arrowObj.gameObject.SetActive(true);
                arrowObj.transform.up = end - start;
            }
            else
            {
                arrowObj.gameObject.SetActive(false);
            }

            if(Input.GetMouseButtonUp(0))
            {
                isDragStart = false;
                arrowObj.gameObject.SetActive(false);

                // A start within 1 unit of an existing rope's start is refused and shows the cross
                // marker instead.
                for(int i=0;i< list.Count;i++)
                {
                    if(Vector2.Distance(list[i].start, start)<1)
                    {
                         DonotCreatRope(start);
                        return;
                    }
                }

                if (Vector2.Distance(end, start) > 0.1f)
                {
                    // Hits come back ordered by distance, and the rope attaches to the second one,
                    // which must be at least 1 unit away; a single hit or a closer second hit
                    // refuses the rope.
                    RaycastHit2D[] allHit = Physics2D.RaycastAll(start, end - start,100, mask);
                    if (allHit.Length > 1 && allHit[1].distance >= 1 && allHit[1].collider != null)
                    {
                     
                        // At maxCount, the oldest rope at index 0 is cut before the new one is
                        // added, so the count stays at maxCount.
                        if (list.Count == maxCount)
                        {
                            cutLine(list[0]) ;
                        }

                        GameSceneManager.Instance.PlayEffectMusic(MusicName.吐丝音效);

                        RopeLineObj ropeLineObj = Instantiate(ropeObj).GetComponent<RopeLineObj>();
                        list.Add(ropeLineObj);
                        // Attaches at the exact hit point, and Creat takes the Rigidbody2D from
                        // the hit object.
                        ropeLineObj.Creat(allHit[1].collider.gameObject, start, allHit[1].point);
                        handleSceneSpecial(allHit[1].collider.gameObject);
                    }
                    else
                    {
                        DonotCreatRope(start);
                    }
                }
            }
        }
    }

    public void DonotCreatRope(Vector3 position)
    {
        x.SetActive(true);
        x.transform.position = position;
        x.transform.localScale = Vector3.one;
        SpriteRenderer spriteRenderer = x.GetComponent<SpriteRenderer>();
        // Killing running tweens first keeps an earlier fade or scale from competing with the
        // restarted ones.
        spriteRenderer.DOKill() ;
        spriteRenderer.color = Color.white;
        spriteRenderer.DOFade(0, 1);

        x.transform.DOKill();
        x.transform.DOScale(Vector3.one * 1.2f, 1);
    }

    /// <summary>
    /// 计算延长拉长多少，舍弃掉能量值
    /// </summary>
    /// <param name="ropeObj"></param>
    void calculateExpectation(RopeLineObj ropeObj)
    {
        Vector3 mouseWorldPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        mouseWorldPosition.z = 0;

        // Projects the mouse movement since the press onto the rope direction as distance times
        // the cosine of the angle. E.g. moving 2 units toward start gives strength 2, so with
        // dragK 0.5 the rest length drops by 1 from its press-time value; moving away makes it
        // longer. SetTartgetLong then clamps the result.
        float angle = Vector3.Angle(positiveDirection, mouseWorldPosition - preSelectMousePosition);

        float strength = Vector3.Magnitude(mouseWorldPosition - preSelectMousePosition) * Mathf.Cos(angle / 180 * Mathf.PI);
        ropeObj.SetTartgetLong(bufftargetLong - strength * dragK);
       
    }


    List<GameObject> boxesGivenGravity = new List<GameObject>();
    /// <summary>
    /// 强引导关卡
    /// </summary>
    /// <param name="box"></param>
    void handleSceneSpecial(GameObject box)
    {
        // Level 5 gives gravity only to the first box roped, then sets the level to -1 so this
        // does not repeat; level 6 gives gravity once to each distinct box.
        switch(CurrentSceneIndex)
        {
            case 5:
                CurrentSceneIndex = -1;
                box.GetComponent<Rigidbody2D>().gravityScale = 1;
                break;
            case 6:
                if (!boxesGivenGravity.Contains(box))
                {
                    boxesGivenGravity.Add(box);
                    box.GetComponent<Rigidbody2D>().gravityScale = 1;
                }
                break;
        }

    }
 
}

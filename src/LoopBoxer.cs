/*
 * Respawns a box at GeneratePosition whenever it drops below hide_y, and marks that spawn point
 * with a red gizmo in the editor.
 */
using UnityEngine;

public class LoopBoxer : MonoBehaviour
{
    public GameObject box;
    public float hide_y = -4;
    public Vector3 GeneratePosition;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (box.transform.position.y < hide_y){
            box.GetComponent<BoxCollider2D>().enabled = false;
            box.GetComponent<SpriteRenderer>().enabled = false;
            box.transform.position = GeneratePosition;
            // Both components end the frame enabled, even if they were disabled before the drop.
            box.GetComponent<BoxCollider2D>().enabled = true;
            box.GetComponent<SpriteRenderer>().enabled = true;
        }
    }

    void OnDrawGizmos(){
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(GeneratePosition,0.1f);
    }
}

using UnityEngine;

/// <summary>
/// Marker component with no behaviour of its own.
/// </summary>
public class ThingPoint : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }
}

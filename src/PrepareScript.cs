using UnityEngine;

/// <summary>
/// Start and Update have no body.
/// </summary>
public class PrepareScript : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}

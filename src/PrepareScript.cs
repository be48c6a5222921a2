/*
 * Empty component whose Start and Update hooks do nothing.
 */
using UnityEngine;

public class PrepareScript : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}

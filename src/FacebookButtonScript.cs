/*
 * A component whose Start does nothing.
 */
using UnityEngine;

public class FacebookButtonScript : MonoBehaviour
{
    private void Start()
    {
        
    }
}

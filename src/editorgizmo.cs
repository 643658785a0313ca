/*
 * Draws the "Light Gizmo.tiff" icon at this object's position in the Scene view, scaled with
 * distance.
 */
using UnityEngine;

public class editorgizmo : MonoBehaviour
{
    void OnDrawGizmos()
    {
        Gizmos.DrawIcon(transform.position, "Light Gizmo.tiff", true);
    }
}

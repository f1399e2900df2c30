/*
 * Loads the beginning_part_1 scene when this object's collider is clicked.
 */
using UnityEngine;

public class ButtonClick1 : MonoBehaviour
{
    void OnMouseDown()
    {
        Application.LoadLevel("beginning_part_1");
    }
}

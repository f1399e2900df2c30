/*
 * Loads the cinema scene when this object's collider is clicked.
 */
using UnityEngine;

public class ButtonClick2 : MonoBehaviour
{
    void OnMouseDown()
    {
        Application.LoadLevel("cinema");
    }
}

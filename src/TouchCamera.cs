using UnityEngine;
using UnityStandardAssets.Utility;

/// <summary>
/// On the main camera: dragging across the screen turns the follow camera around the dog.
/// Controller turns it off while the dog moves.
/// </summary>
public class TouchCamera : MonoBehaviour
{
    public float TurnSpeed = 0.2f;
    float lastX;
    bool dragging;

    void Update()
    {
        if (Input.GetMouseButton(0))
        {
            if (dragging)
            {
                GetComponent<SmoothFollow>().RotationY += (Input.mousePosition.x - lastX) * TurnSpeed;
            }
            lastX = Input.mousePosition.x;
            dragging = true;
        }
        else
        {
            dragging = false;
        }
    }
}

/*
 * With exactly two touches, the orthographic size is scaled by the start distance divided by the
 * current distance. For example, a size of 8 with fingers moving from 2 to 4 units apart gives a
 * size of 4. Any other touch count ends the gesture.
 */
using UnityEngine;

/// <summary>
/// Масштаб камеры двумя пальцами (pinch zoom) и возврат к масштабу до него.
/// </summary>
public class CameraZoom : MonoBehaviour
{
    private Camera cameraZoom;
    private bool isPinching;
    private float pinchStartDistance;
    private float pinchStartSize;
    private bool isRemembered;
    private float previousSize;

    void Start()
    {
        cameraZoom = GetComponent<Camera>();
    }

    void Update()
    {
        if (Input.touchCount != 2)
        {
            isPinching = false;
            return;
        }
        Touch[] touches = Input.touches;
        float distance = (touches[0].position - touches[1].position).magnitude;
        if (!isPinching)
        {
            // начало жеста
            isPinching = true;
            pinchStartDistance = distance;
            pinchStartSize = cameraZoom.orthographicSize;
            // Only the first pinch since the last ReturnToPreviousScale records a size, so several
            // pinches all return to the size from before them.
            if (!isRemembered)
            {
                previousSize = cameraZoom.orthographicSize;
                isRemembered = true;
            }
        }
        else if (distance > 0)
            cameraZoom.orthographicSize = pinchStartSize * pinchStartDistance / distance;
    }

    public void ReturnToPreviousScale()
    {
        if (isRemembered)
        {
            cameraZoom.orthographicSize = previousSize;
            isRemembered = false;
        }
    }
}

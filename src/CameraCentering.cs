using UnityEngine;

/// <summary>
/// Центрирование камеры на цели и возврат на прежнее место.
/// </summary>
public class CameraCentering : MonoBehaviour
{
    public GameObject Target;

    private bool isRemembered;
    private Vector3 previousPosition;

    /// <param name="isRememberPosition">запомнить, где была камера (в игре), чтобы вернуться</param>
    public void Centering(bool isRememberPosition)
    {
        if (Target == null)     // цели нет - камера остаётся на месте
            return;
        if (isRememberPosition && !isRemembered)
        {
            previousPosition = transform.position;
            isRemembered = true;
        }
        transform.position = new Vector3(Target.transform.position.x, Target.transform.position.y, transform.position.z);
    }

    public void ReturnToPreviousPosition()
    {
        if (isRemembered)
        {
            transform.position = previousPosition;
            isRemembered = false;
        }
    }
}

using UnityEngine;

/// <summary>
/// Stores world position and rotation at start and restores both after every frame, so the object
/// stays fixed even when its parent moves or rotates.
/// </summary>
public class DontRotateWithParent : MonoBehaviour
{
    private Vector3 localPos;
    private Quaternion localRot;

    // Use this for initialization
    void Start()
    {
        localPos = transform.position;
        localRot = transform.rotation;
    }

    // Update is called once per frame
    void Update()
    {

    }

    void LateUpdate()
    {
        // Runs in LateUpdate so it overrides whatever the parent's movement applied earlier in the
        // frame.
        transform.position = localPos;
        transform.rotation = localRot;
    }
}

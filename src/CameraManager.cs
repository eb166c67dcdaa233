using UnityEngine;

public class CameraManager : MonoBehaviour
{
    public static CameraManager Instance { get; private set; }

    [SerializeField] private Transform cameraTransform;
    [SerializeField] private Transform player;
    private Transform target;

    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Puts the camera on the puzzle's pieces; called while they are already in view, it goes back
    /// to the player.
    /// </summary>
    public void ChangeToPuzzle(Transform pieces)
    {
        if (target == pieces) ChangeToPlayer();
        else LookAt(pieces);
    }

    public void ChangeToPlayer()
    {
        LookAt(player);
    }

    private void LookAt(Transform newTarget)
    {
        target = newTarget;
        cameraTransform.position = newTarget.position;
    }
}

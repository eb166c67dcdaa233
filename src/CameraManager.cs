/*
 * Moves the camera to a given transform's position or back to the player's, copying the position
 * once per call, so the camera doesn't follow later moves.
 */
using UnityEngine;

public class CameraManager : MonoBehaviour
{
    public static CameraManager Instance { get; private set; }

    [SerializeField] private Transform cameraTransform;
    [SerializeField] private Transform player;

    private void Awake()
    {
        Instance = this;
    }

    public void ChangeToPuzzle(Transform pieces)
    {
        cameraTransform.position = pieces.position;
    }

    public void ChangeToPlayer()
    {
        cameraTransform.position = player.position;
    }
}

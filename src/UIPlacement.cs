/*
 * Snaps its object once, at Start, to the anchor's world position.
 */
using UnityEngine;

public class UIPlacement : MonoBehaviour
{
    public Transform anchor;

    private void Start()
    {
        transform.position = anchor.position;
    }
}

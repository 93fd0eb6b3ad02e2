/*
 * Holds two URL strings assigned in the Inspector and has no behaviour of its own.
 */
using UnityEngine;

public class TutorialController : MonoBehaviour
{
    public string LibraryURL;
    public string CreateURL;
}

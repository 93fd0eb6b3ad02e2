/*
 * Holds five scene objects assigned in the Inspector and has no behaviour of its own.
 */
using UnityEngine;

public class LocalModelsController : MonoBehaviour
{
    public GameObject Obdanor, EvbeLor, BoomChikaPop, George, Fireworks;
}

using UnityEngine;

/// <summary>
/// The scene's 3D models, one field a model name of Enable3D.
/// </summary>
public class ThreeDModelsController : MonoBehaviour
{
    public GameObject Olaf, Spoon, Lumispa, Globe, Lybrnth, pol, leprechaun, George, core, V3, vslim1, vslim2,
        zombi, car, Firework, starWar, insideView, outsideView, molecular, eternal_box, eternal_packet, neuro_box,
        vtox_box, renew_bottle, sleep_bottle, streetModel, iPhoneX, halloween, turkey, plant;
}

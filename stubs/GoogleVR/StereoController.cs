// Stand-in for the Google VR SDK's StereoController: only the two settings the scope camera sets.
using UnityEngine;

public class StereoController : MonoBehaviour
{
    public float matchByZoom;
    public float matchMonoFOV;
}

using UnityEngine;
using System.Collections;
using UnityEngine.AI;

/// <summary>
/// The escape van: CarGo() drives it off to the end of its route, Crash() stops it for good.
/// </summary>
public class Car : MonoBehaviour
{
    public GameObject EscapePoint;

    public void CarGo()
    {
        GetComponent<NavMeshAgent>().SetDestination(EscapePoint.transform.position);
    }

    public IEnumerator Crash()
    {
        GetComponent<Animation>().Play();
        yield return new WaitForSeconds(1f);
        GetComponent<NavMeshAgent>().Stop();
        GetComponent<AudioSource>().Stop();
    }
}

/*
 * Moves this object to the first PlayerPoints entry at scene start.
 */
using UnityEngine;

public class PlayerPos : MonoBehaviour {
    public GameObject[] PlayerPoints;
    void Start ()
    {
        transform.position = PlayerPoints[0].transform.position;
    }
}

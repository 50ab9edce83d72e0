/*
 * Mission menu: shows unlocked mission objects, and on click while aimed at one, loads its scene.
 */
using UnityEngine;

public class SelectMission : MonoBehaviour
{
    private bool missionSelected;
    private RaycastHit hitInfo;
    public GameObject[] Missions;
    public GameObject Loading;
    void Start()
    {
        missionSelected = false;
        // A saved 0, as on first run, becomes 1 so the first mission shows. With OpLev 3,
        // Missions[0] to [2] show.
        if (PlayerPrefs.GetInt("OpLev") == 0)
        { PlayerPrefs.SetInt("OpLev", 1); }

        for (int a = 0; a < PlayerPrefs.GetInt("OpLev"); a++)
        {
            Missions[a].SetActive(true);
        }

    }

    void Update()
    {
        Vector3 fwd = transform.TransformDirection(Vector3.forward);

        // If the ray hits nothing, no mission is selected.
        if (Physics.Raycast(transform.position, fwd, out hitInfo, 1000f))
        {
            if (hitInfo.collider.tag == "Mission")
            {
                missionSelected = true;
            }
            else { missionSelected = false; }
        }
        else { missionSelected = false; }
        if (missionSelected && Input.GetMouseButtonUp(0))
        {
            Loading.SetActive(true);
            // The hit object's name must parse as an integer; it sets CrossZoom.mission and names
            // the scene.
            CrossZoom.mission = int.Parse(hitInfo.collider.gameObject.name);
            Application.LoadLevelAsync(hitInfo.collider.gameObject.name);
        }
    }
}

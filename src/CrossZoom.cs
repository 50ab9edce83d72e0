/*
 * Runs a sniper-scope level. Each tap casts a ray from the camera: hits on enemies and citizens go
 * into shared static counters, and hits on the lamp, van or falling-car targets start scripted
 * scene events. After the first shot, Mess makes every Human run and, after a delay set per
 * mission, decides between NextLevel and Restart. Update is the only input point, and the fire,
 * canSkip and StartShoot flags decide whether a tap skips the story, fires or reloads a failed
 * level.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(AudioSource))]

public class CrossZoom: MonoBehaviour
{
	public GameObject Completed;
	public GameObject Failed;
	public GameObject TapToContinue;
	public GameObject Objective;
	public GameObject TapToSkip;
	public GameObject AIM;
	public GameObject Blood;
	public GameObject Blur;
	public GameObject dirt;
	public GameObject blood;
	public GameObject People;
	public GameObject Dialog;
	public GameObject FallingLamp;
	public GameObject[] PeopleVoicesStop; 
	public AudioClip SniperShoot;
	public AudioClip SniperLastShoot;
	public bool LampIsFallen = false;
	public static bool Boom = false;
	public static bool TerrorWillStart = false;
	public static int EnemyCount;
	public static int CitizenCount;
	/// <summary>
	/// Start does not reset mission. The value that question increments therefore carries into the
	/// next loaded scene, where it picks skip times, delays and target counts.
	/// </summary>
	public static int mission;
	private bool StartShoot;
	private bool FirstShoot;
	private bool GameOver;
	private bool canSkip;
	private bool fire;
	private RaycastHit hitInfo;
	private Human humanClass;
	private Human[] PeopleClass;
	private int BulletCount;

	void Start () 
	{
		Screen.sleepTimeout=SleepTimeout.NeverSleep;
		Boom = false;
		PeopleClass = People.GetComponentsInChildren<Human>();
		EnemyCount = 0;
		CitizenCount = 0;
		TerrorWillStart = false;
		BulletCount = 6;
		FirstShoot = false;
		GetComponent<StereoController>().matchByZoom = 1.0f;
		GetComponent<StereoController>().matchMonoFOV = 1.0f;
		GetComponent<Camera>().fieldOfView = 30.0f;
		StartShoot = true;
		GameOver = false;
		// FirstTime is 0 only on a fresh attempt, because question clears it when a level unlocks.
		// On any later load the story dialog is stopped and a skip prompt is offered instead.
		if (PlayerPrefs.GetInt("FirstTime") != 0)
		{
			Dialog.GetComponent<AudioSource>().Stop();
			fire = true;
			canSkip = true;
			StartCoroutine(SkipStory());
			// At timeScale 0.001, each WaitForSeconds(.0005f) in SkipStory lasts about half a real
			// second. The seven blink cycles therefore give roughly seven seconds to tap before
			// the story plays.
			Time.timeScale = 0.001f;
		}
		PlayerPrefs.SetInt("FirstTime", PlayerPrefs.GetInt("FirstTime")+1);
	}

	IEnumerator SkipStory()
	{
		for( int i = 0; i < 7; i++)
		{
			if (canSkip == false) break;
			TapToSkip.SetActive(true);
			yield return new WaitForSeconds(.0005f);
			TapToSkip.SetActive(false);
			yield return new WaitForSeconds(.0005f);
			if (i == 6)
			{
				canSkip = false;
				Time.timeScale = 1.0f;
				fire = false;
				Dialog.GetComponent<AudioSource>().Play();
			}
		}	
	}
	IEnumerator Skip(float time)
	{
		// At 100x speed, waiting time*100 scaled seconds takes about time real seconds. For
		// mission 2 that is 56 game seconds passing in 0.56 real seconds.
		Time.timeScale = 100f;
		yield return new WaitForSeconds(time*100f);
		canSkip = false;
		Time.timeScale = 1.0f;
		fire = false;
		Blur.SetActive(false);
		TapToSkip.SetActive(false);
		// Missions 1 and 2 resume the dialog at fixed offsets. Any other mission mutes it but
		// still calls Play.
		switch (mission)
		{
			case 1:
			Dialog.GetComponent<AudioSource>().time = 131f;
			break;
			case 2:
			Dialog.GetComponent<AudioSource>().time = 54f;
			break;
			default:
			Dialog.GetComponent<AudioSource>().volume = 0f;
			break;
		}
			Dialog.GetComponent<AudioSource>().Play();
	}

	public IEnumerator NextLevel(string next)
	{
		AIM.SetActive(false);
		StartShoot = false;
		yield return new WaitForSeconds(3);
		Objective.SetActive(false);
		Completed.SetActive(true);
		yield return new WaitForSeconds(5);
		Application.LoadLevelAsync(next);
	}

	public IEnumerator Restart()
	{
		AIM.SetActive(false);
		StartShoot = false;
		yield return new WaitForSeconds(3);
		// Setting GameOver lets Update reload the current level on a tap. Without a tap, the menu
		// loads seven seconds later.
		GameOver = true;
		Objective.SetActive(false);
		Failed.SetActive(true);
		yield return new WaitForSeconds(2);
		TapToContinue.SetActive(true);
		yield return new WaitForSeconds(5);
		Application.LoadLevelAsync("Menu");
	}

	IEnumerator Fire()
	{
		// Six-round magazine. The sixth shot plays the last-shot clip, waits its full length and
		// refills to 6. Every other shot waits 2 seconds.
		BulletCount--;
		float time;
		if (BulletCount == 0)
		{
			gameObject.GetComponent<AudioSource>().clip = SniperLastShoot;
			time = SniperLastShoot.length;
			BulletCount = 6;
		}
		else
		{
			gameObject.GetComponent<AudioSource>().clip = SniperShoot;
			time = 2f;
		}
		gameObject.GetComponent<AudioSource>().Play();
		// Stops the voice source of each PeopleVoicesStop entry except the last.
		for (int i = 0; i<(PeopleVoicesStop.Length)-1; i++)
			PeopleVoicesStop[i].GetComponent<AudioSource>().Stop();
		// Blocks new shots in Update until this shot's wait ends.
		fire = true;
		if (Physics.Raycast(transform.position, transform.forward, out hitInfo, 1000) && hitInfo.collider.tag == "Enemy")
		{
			humanClass = hitInfo.transform.gameObject.GetComponent<Human>();
			Instantiate(blood, hitInfo.point, Quaternion.identity);
			humanClass.Dead();
			EnemyCount++;
		}
		else if (Physics.Raycast(transform.position, transform.forward, out hitInfo, 1000) && hitInfo.collider.tag == "Citizen")
		{
			humanClass = hitInfo.transform.gameObject.GetComponent<Human>();
			Instantiate(blood, hitInfo.point, Quaternion.identity);
			humanClass.Dead();
			CitizenCount++;
		}
		else if (Physics.Raycast(transform.position, transform.forward, out hitInfo, 1000) && hitInfo.collider.tag == "Lamp")
		{
			FallingLamp.GetComponent<Animation>().Play();
			LampIsFallen = true;
			// Needs at least three PeopleVoicesStop entries, and the third entry's Human needs at
			// least three targetVanStop objects.
			for (int j = 0; j < 3; j++)
				PeopleVoicesStop[2].GetComponent<Human>().targetVanStop[j].SetActive(false);
		}
		else if (Physics.Raycast(transform.position, transform.forward, out hitInfo, 1000) && hitInfo.collider.tag == "RollerTarget")
		{
			Car car = GameObject.Find("Van").GetComponent<Car>();
			car.StartCoroutine(car.Crash());
			for (int j = 0; j < 3; j++)
				PeopleVoicesStop[2].GetComponent<Human>().targetVanStop[j].SetActive(false);
		}
		else if (Physics.Raycast(transform.position, transform.forward, out hitInfo, 1000) && hitInfo.collider.tag == "FallingCar")
		{
			GameObject.Find("BlackCar3").GetComponent<Animator>().enabled = true;
			for (int j = 0; j < 3; j++)
				PeopleVoicesStop[2].GetComponent<Human>().targetVanStop[j].SetActive(false);
		}
		else if (Physics.Raycast(transform.position, transform.forward, out hitInfo, 1000))
		{
			Instantiate(dirt, hitInfo.point, Quaternion.identity);
			// In mission 1, once TerrorWillStart is set, a first shot that hits nothing tagged
			// fails the level after 1.5 seconds.
			if (mission == 1 && (TerrorWillStart == true) && (FirstShoot == false))
			{
				yield return new WaitForSeconds(1.5f);
				StartCoroutine(Restart());
				Blood.SetActive(true);	
			}
		}
		yield return new WaitForSeconds(time);
		StartCoroutine(Mess());
		fire = false;
	}

	public IEnumerator Mess()
	{
		// The Human list is fetched again on each call, so only current children are told to run.
		PeopleClass = People.GetComponentsInChildren<Human>();
		for (int i = 0; i < PeopleClass.Length; i++)
		{
			PeopleClass[i].Run();
		}
		// Only the level's first call judges the outcome. Later calls just make people run.
		if (FirstShoot == false)
		{
			People.GetComponent<AudioSource>().Play();
			FirstShoot = true;
			Dialog.GetComponent<AudioSource>().Stop();
			// The counters are read only after this wait, so kills made during it still count.
			if (mission == 2)
				yield return new WaitForSeconds (16);
			else if (mission == 3)
				yield return new WaitForSeconds (11);
			else
				yield return new WaitForSeconds (7);
			// Missions 1 and 4 need one enemy, and missions 2 and 3 need two. Mission 5 has only a
			// failure check here.
			switch (mission)
			{
			case 1:
				question(1);
				break;
			case 2:
				question(2);
				break;
			case 3:
				question(2);
				break;
			case 4:
				question(1);
				break;
			case 5:
				if ((CitizenCount != 0) || (TerrorWillStart == false))
					StartCoroutine(Restart());
				break;
			}
		}	
	}
	void question(int enemy)
	{
		// Success needs the exact enemy count, TerrorWillStart set and no citizen hit. For
		// example, mission 2 with one enemy down goes to Restart.
		if ((EnemyCount != enemy) || (TerrorWillStart == false) || (CitizenCount != 0))
		{
			StartCoroutine(Restart());
		}	
		else
		{
			// Progress is saved only when this mission is the highest unlocked level, so replaying
			// an earlier level changes nothing.
			if ((mission-PlayerPrefs.GetInt("OpLev")) == 0)
			{
				PlayerPrefs.SetInt("OpLev",mission+1);
				PlayerPrefs.SetInt("FirstTime", 0);
			} 
			StartCoroutine(NextLevel((mission+1).ToString()));
			// The scene named mission+1 loads eight seconds later and reads this incremented
			// static value.
			mission++;
		}
	}

	void Update () 
	{
		if ((Input.GetMouseButtonUp(0)) && (canSkip == true))
		{
			canSkip = false;
			float time;
			switch (mission)
			{
				case 1:
				time = 2f;
				break;
				case 2:
				time = 0.56f;
				break;
				case 3:
				time = 0.54f;
				break;
				case 4:
				time = 0.7f;
				break;
				default:
				time = 0.5f;
				break;
			}
			Blur.SetActive(true);
			StartCoroutine(Skip(time));
		}	
		// A shot needs no shot in progress, shooting enabled and the skip window closed.
		if (((fire == false)&&(Input.GetMouseButtonUp(0))) && (StartShoot == true) && (canSkip == false))	
				StartCoroutine(Fire());
		if (Boom == true)
		{
			StartCoroutine(Mess());
			Boom = false;
		}
		if ((GameOver == true) && (Input.GetMouseButtonUp(0)))
			Application.LoadLevelAsync(Application.loadedLevel);
	}
}

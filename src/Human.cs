/*
 * Runs scripted behaviour for characters moving on a NavMeshAgent. Each character wanders between
 * random Points, and its GameObject name picks what it does when its collider enters a "Point" or
 * "TerrorPoint" trigger. Idle halts the agent, waits, then runs a follow-up for that name. Run
 * sends the character to a random RunPoints entry at a speed set by name, and sets firstFire so
 * later triggers are ignored. Characters share static flags and counters on CrossZoom and call its
 * Restart, NextLevel and Mess coroutines to end a mission. Many branches reach the Human component
 * on AnotherPerson, MissionGroup, TerrorPoint or Pistol, so those fields must hold one wherever a
 * branch uses it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.AI;

public class Human : MonoBehaviour
{
    /// <summary>
    /// Start replaces the inspector value with the agent on this object; Dead and Run re-enable it
    /// before use.
    /// </summary>
    public NavMeshAgent TerroristNav;
    /// <summary>
    /// Current waypoint; OnTriggerEnter, Run and Start reassign it, and the Biker case moves the
    /// waypoint object itself.
    /// </summary>
    private GameObject target;
    /// <summary>
    /// Wander waypoints; the re-pick loop in OnTriggerEnter needs at least two entries to find a
    /// different index.
    /// </summary>
    public GameObject[] Points;
    /// <summary>
    /// Flee destinations; Run picks one at random, while some branches use index 0 or 1 directly
    /// and need those entries to exist.
    /// </summary>
    public GameObject[] RunPoints;
    /// <summary>
    /// Destination used after idling; for the Cop case it holds a Human that is told to run, and
    /// the Biker case copies its position into target.
    /// </summary>
    public GameObject TerrorPoint;
    /// <summary>
    /// Index into Points of the current target, kept so the next pick can differ from it.
    /// </summary>
    private int PointNum;
    /// <summary>
    /// Draw from Random.Range(0, 3), so 0, 1 or 2; it picks which of three objects Alexia1 shows.
    /// </summary>
    private int SniperPosNum;
    public Animator animHuman;
    public GameObject Cigarette;
    public GameObject CigaretteBox;
    public GameObject Phone;
    public GameObject Box;
    public GameObject BOMB;
    public GameObject EXPLOSION;
    public GameObject BOMBController;
    /// <summary>
    /// Used per character: BodyGuard2 shows it in Run, Explosion changes its material, and the
    /// FRIEND follow-up calls Run on its Human.
    /// </summary>
    public GameObject Pistol;
    /// <summary>
    /// Depending on the character, branches use its AudioSource, Car or Human component.
    /// </summary>
    public GameObject MissionGroup;
    public GameObject AnotherPerson;
    /// <summary>
    /// Set by Run; once true, OnTriggerEnter ignores every trigger unless this object is named
    /// "Alexia".
    /// </summary>
    private bool firstFire;
    public GameObject[] targetVanStop;
    public Material CrashedBusMaterial;
    /// <summary>
    /// CrossZoom found on the object named "Camera" in Start; used for objectives, restarts and
    /// level changes.
    /// </summary>
    private CrossZoom CZ;
    /// <summary>
    /// Replaces the objective text when the Alexia1 follow-up runs.
    /// </summary>
    private string Obj2 = "Find and eliminate the sniper";


    void Start()
    {
        // Keeps the device screen from dimming while this scene runs.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        TerroristNav = GetComponent<NavMeshAgent>();
        // The integer overload of Random.Range excludes its maximum, so this gives 0 to Length-1;
        // Points must not be empty.
        PointNum = Random.Range(0, Points.Length);
        target = Points[PointNum];
        if (TerroristNav.enabled)
            TerroristNav.SetDestination(target.transform.position);
        animHuman = GetComponent<Animator>();
        // In mission 3 every Human starts this wait, but after 30 s only the object named Remy
        // acts on it.
        if (CrossZoom.mission == 3)
            StartCoroutine(PrepperingToTerror());
        firstFire = false;
        // GameObject.Find returns null if no "Camera" exists, and GetComponent would then throw,
        // so that object with a CrossZoom is required.
        CZ = GameObject.Find("Camera").GetComponent<CrossZoom>();
    }

    public void OnTriggerEnter(Collider other)
    {
        // A character that has started running reacts to no more triggers, except one named
        // Alexia, which still needs its TerrorPoint cases.
        if (!firstFire || gameObject.name == "Alexia")
        {

            if (other.tag == "Point")
            {
                // Once CrossZoom.TerrorWillStart is set, "Enemy"-tagged characters skip waypoints
                // and keep the destination a terror branch gave them.
                if (tag != "Enemy" || !CrossZoom.TerrorWillStart)
                {
                    int TempPointNum = PointNum;
                    // Redraws until the index changes; with three Points and PointNum 1 it ends on
                    // 0 or 2.
                    do
                    {
                        PointNum = Random.Range(0, Points.Length);
                    } while (PointNum == TempPointNum);
                    // The new target is chosen here, but most cases call Idle, which halts the
                    // agent and heads to target only later; only the default case moves on at
                    // once.
                    target = Points[PointNum];
                    switch (name)
                    {

                        case "Remy":
                            StartCoroutine(Idle(5f, true));
                            break;
                        case "Liam":
                            StartCoroutine(Idle(35f, false));
                            break;
                        case "SexyScylla":
                            StartCoroutine(Idle(31f, true));
                            break;
                        case "Biker":
                            if (other.name == "Point3")
                            {
                                // target is a Points object, so this moves that waypoint itself to
                                // TerrorPoint's position for every Human that references it; the
                                // later Biker follow-up then walks there.
                                target.transform.position = TerrorPoint.transform.position;
                                StartCoroutine(Idle(1.2f, true));

                            }
                            else if (other.name == "Point14")
                            {
                                // Both characters play Yelling, and no new destination is set.
                                animHuman.SetTrigger("Yelling");
                                AnotherPerson.GetComponent<Human>().animHuman.SetTrigger("Yelling");
                            }
                            else
                            {
                                StartCoroutine(Idle(1.2f, true));
                            }
                            break;
                        case "Boss":
                            AnotherPerson.GetComponent<Human>().animHuman.SetTrigger("Pray");
                            StartCoroutine(Idle(26f, true));
                            break;
                        case "BodyGuard1":
                            StartCoroutine(Idle(30f, true));
                            break;
                        case "BodyGuard2":
                            StartCoroutine(Idle(35f, true));
                            break;
                        case "Alexia":
                            StartCoroutine(Idle(0.1f, true));
                            AnotherPerson.GetComponent<Human>().animHuman.SetTrigger("Look");
                            break;
                        case "Sara":
                            StartCoroutine(Idle(5f, true));
                            // Idle starts first, but at Point23 deactivating the object stops
                            // coroutines on it, so that Idle never finishes.
                            if (other.name == "Point23")
                            {
                                gameObject.SetActive(false);
                            }
                            break;
                        case "Maya":
                            // Maya is hidden at Point23 and gets no new destination at other
                            // points.
                            if (other.name == "Point23")
                            {
                                gameObject.SetActive(false);
                            }
                            break;
                        case "Malcolm1":
                            StartCoroutine(Idle(16f, true));
                            break;

                        case "Alexia1":
                            StartCoroutine(Idle(90f, true));
                            break;
                        case "SportGuy1":
                            StartCoroutine(Idle(11.6f, true));
                            break;
                        case "Worker1":
                            StartCoroutine(Idle(20f, true));
                            break;
                        case "DrunkenMale":

                            // Point25 plays Drunk; any other Point ends in Dead.
                            if (other.name == "Point25")
                            {
                                animHuman.SetTrigger("Drunk");
                            }
                            else
                            {
                                gameObject.GetComponent<Human>().Dead();
                            }

                            break;
                        case "SiriusMan":
                            // Shows the CrossZoom objective before a 30 s pause.
                            CZ.Objective.SetActive(true);
                            StartCoroutine(Idle(30f, true));
                            break;
                        case "Cop":
                            animHuman.SetTrigger("Run");
                            // Runs to the second RunPoints entry, so RunPoints needs at least two
                            // entries, and also makes the Human on TerrorPoint run.
                            TerroristNav.SetDestination(RunPoints[1].transform.position);
                            TerrorPoint.gameObject.GetComponent<Human>().Run();
                            break;
                        case "Informator":
                            AnotherPerson.gameObject.GetComponent<Human>().animHuman.SetTrigger("Talk");
                            StartCoroutine(Idle(3f, true));
                            break;
                        case "GrandPa":
                            animHuman.SetTrigger("Sit");
                            break;
                        case "Sam2":
                            StartCoroutine(Idle(36.7f, false));
                            break;
                        case "Zombie1":
                            StartCoroutine(Idle(10f, false));
                            break;
                        case "FearMan":
                            gameObject.GetComponent<AudioSource>().Play();
                            // Run sets firstFire, so this is the last Point this character reacts
                            // to.
                            gameObject.GetComponent<Human>().Run();
                            break;
                        // The Friend follow-up renames this object "FRIEND", so later Points reach
                        // the case below; string cases match exactly.
                        case "Friend":
                            StartCoroutine(Idle(11f, false));
                            break;
                        case "FRIEND":
                            StartCoroutine(Idle(3f, false));
                            break;
                        // The Friend follow-up gives MissionGroup this name. Both sounds play,
                        // this one idles 4 s and the partner 5 s.
                        case "CLOWN":
                            gameObject.GetComponent<AudioSource>().Play();
                            AnotherPerson.GetComponent<AudioSource>().Play();

                            StartCoroutine(Idle(4f, false));
                            // The coroutine is started on the partner's component, so it runs and
                            // stops with the partner object.
                            AnotherPerson.GetComponent<Human>().StartCoroutine(AnotherPerson.GetComponent<Human>().Idle(5f, true));
                            break;
                        case "Mag":
                            StartCoroutine(Idle(2.1f, false));
                            break;
                        default:
                            // Names without a case walk straight to the new target, when the agent
                            // is enabled.
                            if (TerroristNav.enabled)
                                TerroristNav.SetDestination(target.transform.position);
                            break;
                    }
                }
            }
            // Handled whatever the terror flag says, but still only while firstFire allows
            // triggers.
            if (other.tag == "TerrorPoint")
            {
                switch (name)
                {
                    case "Remy":
                        // Starts the bomb sequence, which runs with its own timed waits.
                        StartCoroutine(Bomb());
                        break;
                    case "Alexia":
                        if (other.name == "Point28")
                        {
                            // Sets the terror flag, plays MissionGroup's sound, and VanSprint
                            // later hides this character and starts the car.
                            StartTerror();
                            MissionGroup.GetComponent<AudioSource>().Play();
                            StartCoroutine(VanSprint());
                        }
                        else if (other.name == "Point31")
                        {
                            animHuman.SetTrigger("Terror");
                            // A speed of 0 holds the agent in place while the Terror animation
                            // plays.
                            TerroristNav.speed = 0f;
                        }
                        break;
                    case "Bandit":
                        // KillInfo decides after 5 s whether the mission is won or restarted.
                        StartCoroutine(KillInfo());
                        break;
                    case "Scotty":
                        gameObject.GetComponent<AudioSource>().Play();
                        // Kills the partner; MissionGroup's Human flees to its first RunPoint at
                        // 3.5, this one flees to its own, and the level restarts.
                        AnotherPerson.GetComponent<Human>().Dead();
                        MissionGroup.GetComponent<Human>().animHuman.SetTrigger("Run");
                        MissionGroup.GetComponent<Human>().TerroristNav.SetDestination(MissionGroup.GetComponent<Human>().RunPoints[0].transform.position);
                        MissionGroup.GetComponent<Human>().TerroristNav.speed = 3.5f;
                        animHuman.SetTrigger("Run");
                        TerroristNav.SetDestination(RunPoints[0].transform.position);
                        StartCoroutine(CZ.Restart());
                        break;
                    case "KillerGirl":
                        gameObject.GetComponent<AudioSource>().Play();
                        AnotherPerson.GetComponent<Human>().Dead();
                        animHuman.SetTrigger("Run");
                        TerroristNav.SetDestination(RunPoints[0].transform.position);
                        StartCoroutine(CZ.Restart());
                        break;
                    case "Alexia2":
                        // Runs away, shows AnotherPerson and turns MissionGroup into an armed
                        // "Enemy" heading to its own TerrorPoint before CrossZoom.Mess starts.
                        Run();
                        AnotherPerson.SetActive(true);
                        MissionGroup.gameObject.tag = "Enemy";
                        MissionGroup.GetComponent<Human>().Pistol.SetActive(true);
                        MissionGroup.GetComponent<Human>().animHuman.SetTrigger("Terror");
                        MissionGroup.GetComponent<Human>().TerroristNav.SetDestination(MissionGroup.GetComponent<Human>().TerrorPoint.transform.position);
                        StartCoroutine(CZ.Mess());
                        break;
                    case "Informator":
                        // The flag is set before Dead runs.
                        StartTerror();
                        Dead();
                        break;
                    case "FRIEND":
                        if (other.name == "Point11")
                        {
                            StartTerror();
                            // Flees to its first RunPoint while the partner plays Terror and heads
                            // to its own TerrorPoint.
                            TerroristNav.SetDestination(RunPoints[0].transform.position);
                            AnotherPerson.GetComponent<Human>().TerroristNav.SetDestination(AnotherPerson.GetComponent<Human>().TerrorPoint.transform.position);
                            AnotherPerson.GetComponent<Human>().animHuman.SetTrigger("Terror");
                        }
                        break;
                    case "KillerKnight":
                        if (other.name == "Point9")
                        {
                            // The KillerKnight follow-up in Idle skips the terror check and kills
                            // the partner if this is still "Enemy".
                            StartCoroutine(Idle(1f, true));
                        }
                        break;
                }
            }
        }
    }

    IEnumerator VanSprint()
    {
        yield return new WaitForSeconds(4.5f);
        gameObject.SetActive(false);
        // The Car component is enabled before CarGo is called on it.
        MissionGroup.GetComponent<Car>().enabled = true;
        MissionGroup.GetComponent<Car>().CarGo();
        for (int i = 0; i < targetVanStop.Length; i++)
            targetVanStop[i].SetActive(true);
    }

    IEnumerator KillInfo()
    {
        yield return new WaitForSeconds(5f);
        // Success needs all of these: exactly one enemy left, terror started, no citizens counted
        // and the partner still tagged "Citizen". Any other mix makes this character shoot, kill
        // the partner, flee and restart.
        if (CrossZoom.EnemyCount != 1 || !CrossZoom.TerrorWillStart || !(CrossZoom.CitizenCount == 0) || !(AnotherPerson.gameObject.tag == "Citizen"))
        {
            gameObject.GetComponent<AudioSource>().Play();
            AnotherPerson.GetComponent<Human>().Dead();
            Run();
            StartCoroutine(CZ.Restart());
        }
        else
        {
            // Unlocks the next mission only when this one is one past the saved value: mission 4
            // with OpLev 3 saves 4, replaying mission 2 with OpLev 4 gives -2 and saves nothing.
            // SelectMission reads this count.
            if (CrossZoom.mission - PlayerPrefs.GetInt("OpLev") == 1)
                PlayerPrefs.SetInt("OpLev", CrossZoom.mission);
            StartCoroutine(CZ.NextLevel("Menu"));
        }
    }

    IEnumerator Bomb()
    {
        // Swaps the phone for the bomb, puts both characters in Terror and shows BOMBController; 8
        // s later the partner plays Bombing and this one flees at speed 5.
        Phone.SetActive(false);
        BOMB.SetActive(true);
        animHuman.SetTrigger("Terror");
        AnotherPerson.GetComponent<Human>().animHuman.SetTrigger("Terror");
        BOMBController.SetActive(true);
        yield return new WaitForSeconds(8f);
        AnotherPerson.GetComponent<Human>().animHuman.SetTrigger("Bombing");
        animHuman.SetTrigger("Run");
        TerroristNav.speed = 5;
        TerroristNav.SetDestination(RunPoints[Random.Range(0, RunPoints.Length)].transform.position);
        yield return new WaitForSeconds(11f);
        // 19 s after the start, Explosion runs unless CrossZoom.EnemyCount is exactly 2 at that
        // moment.
        if (CrossZoom.EnemyCount != 2)
            Explosion();
    }

    void Explosion()
    {
        // Pistol's renderer gets CrashedBusMaterial, the explosion shows, CrossZoom.Boom is set
        // and the level restarts.
        Pistol.gameObject.GetComponent<Renderer>().material = CrashedBusMaterial;
        EXPLOSION.SetActive(true);
        CrossZoom.Boom = true;
        StartCoroutine(CZ.Restart());
    }

    IEnumerator PrepperingToTerror()
    {
        yield return new WaitForSeconds(30f);
        // Only Remy acts: shows the objective, leaves idle, sets the terror flag and walks to
        // TerrorPoint, where the TerrorPoint case starts Bomb.
        if (name == "Remy")
        {
            CZ.Objective.SetActive(true);
            animHuman.SetBool("Idle", false);
            TerroristNav.SetDestination(TerrorPoint.transform.position);
            StartTerror();
        }
    }

    void StartTerror()
    {
        CrossZoom.TerrorWillStart = true;
    }

    /// <summary>
    /// sec is the pause length. For listed names, t is the phone state after the pause and its
    /// inverse during it. The agent halts by targeting its own position, so it stays enabled.
    /// </summary>
    public IEnumerator Idle(float sec, bool t)
    {
        TerroristNav.SetDestination(transform.position);
        animHuman.SetBool("Idle", true);
        if (name == "Remy" || name == "Liam" || name == "Alexia" || name == "Alexia1" || name == "Sam2")
        {
            // Liam's Idle(35, false) shows the phone for the pause; Remy's Idle(5, true) hides it.
            Phone.SetActive(!t);
        }
        if (name == "SexyScylla")
        {
            AnotherPerson.GetComponent<Human>().animHuman.SetBool("Idle", true);
        }
        yield return new WaitForSeconds(sec);
        // After terror starts, "Enemy" characters skip their follow-up and stay where they halted;
        // KillerKnight always runs it.
        if (!CrossZoom.TerrorWillStart || tag != "Enemy" || name == "KillerKnight")
        {
            switch (name)
            {
                case "Liam":
                    // Hides the phone, shows the box 11 s later, then after 5 s more walks at 2.3
                    // to a random RunPoint.
                    Phone.SetActive(false);
                    yield return new WaitForSeconds(11f);
                    Box.SetActive(true);
                    yield return new WaitForSeconds(5f);
                    TerroristNav.speed = 2.3f;
                    TerroristNav.SetDestination(RunPoints[Random.Range(0, RunPoints.Length)].transform.position);
                    break;
                case "SexyScylla":
                    TerroristNav.SetDestination(RunPoints[Random.Range(0, RunPoints.Length)].transform.position);
                    AnotherPerson.GetComponent<Human>().animHuman.SetBool("Idle", false);
                    break;
                case "Biker":
                    // Cigarette steps take 3 + 2 + 11 + 5 = 21 s before walking to target, which a
                    // Point3 arrival moved to TerrorPoint.
                    CigaretteBox.SetActive(true);
                    yield return new WaitForSeconds(3f);
                    Cigarette.SetActive(true);
                    yield return new WaitForSeconds(2f);
                    CigaretteBox.SetActive(false);
                    yield return new WaitForSeconds(11f);
                    Cigarette.SetActive(false);
                    yield return new WaitForSeconds(5f);
                    TerroristNav.SetDestination(target.transform.position);
                    break;
                case "Boss":
                    TerroristNav.SetDestination(TerrorPoint.transform.position);
                    // The partner runs to its own TerrorPoint while this one walks to its
                    // TerrorPoint.
                    AnotherPerson.GetComponent<Human>().animHuman.SetTrigger("Run");
                    AnotherPerson.GetComponent<Human>().TerroristNav.SetDestination(AnotherPerson.GetComponent<Human>().TerrorPoint.transform.position);
                    break;
                case "BodyGuard1":
                    TerroristNav.SetDestination(TerrorPoint.transform.position);
                    break;
                case "BodyGuard2":
                    TerroristNav.SetDestination(TerrorPoint.transform.position);
                    break;
                case "Alexia":
                    TerroristNav.SetDestination(TerrorPoint.transform.position);
                    break;
                case "Sara":
                    // Slows to 0.8, sends the partner to its TerrorPoint out of idle, and follows
                    // 0.5 s later.
                    TerroristNav.speed = 0.8f;
                    AnotherPerson.GetComponent<Human>().TerroristNav.SetDestination(AnotherPerson.GetComponent<Human>().TerrorPoint.transform.position);
                    AnotherPerson.GetComponent<Human>().animHuman.SetBool("Idle", false);
                    yield return new WaitForSeconds(0.5f);
                    TerroristNav.SetDestination(TerrorPoint.transform.position);
                    break;
                case "Malcolm1":
                    TerroristNav.SetDestination(TerrorPoint.transform.position);
                    break;
                case "SiriusMan":
                    TerroristNav.SetDestination(TerrorPoint.transform.position);
                    break;
                case "Alexia1":
                    // Retitles the objective, starts terror and activates MissionGroup before
                    // showing one of three objects.
                    CZ.Objective.GetComponent<Text>().text = Obj2;
                    StartTerror();
                    TerroristNav.SetDestination(TerrorPoint.transform.position);
                    MissionGroup.SetActive(true);
                    SniperPosNum = Random.Range(0, 3);
                    switch (SniperPosNum)
                    {
                        // 0 shows Box, 1 shows BOMB, and 2 reaches the default case for
                        // BOMBController.
                        case 0:
                            Box.SetActive(true);
                            break;
                        case 1:
                            BOMB.SetActive(true);
                            break;
                        default:
                            BOMBController.SetActive(true);
                            break;
                    }
                    break;
                case "Informator":
                    CZ.Objective.SetActive(true);
                    TerroristNav.SetDestination(TerrorPoint.transform.position);
                    AnotherPerson.gameObject.GetComponent<Human>().TerroristNav.SetDestination(AnotherPerson.gameObject.GetComponent<Human>().TerrorPoint.transform.position);
                    break;
                case "Sam2":
                    TerroristNav.SetDestination(RunPoints[0].transform.position);
                    break;
                case "Friend":
                    CZ.Objective.SetActive(true);
                    TerroristNav.SetDestination(BOMB.transform.position);
                    // The renames switch later Point cases and this switch to the FRIEND and CLOWN
                    // branches.
                    gameObject.name = "FRIEND";
                    MissionGroup.GetComponent<Human>().TerroristNav.SetDestination(MissionGroup.GetComponent<Human>().TerrorPoint.transform.position);
                    MissionGroup.GetComponent<Human>().animHuman.SetTrigger("Walk");
                    MissionGroup.GetComponent<Human>().gameObject.name = "CLOWN";
                    break;
                case "FRIEND":
                    Box.SetActive(true);
                    TerroristNav.SetDestination(TerrorPoint.transform.position);
                    // Makes the Human on Pistol run while this one shows the box and heads to
                    // TerrorPoint.
                    Pistol.GetComponent<Human>().Run();
                    break;
                case "CLOWN":
                    Run();
                    break;
                case "BlackMan":
                    TerroristNav.SetDestination(RunPoints[0].transform.position);
                    break;

                case "KillerKnight":
                    yield return new WaitForSeconds(0.5f);
                    // Dead sets the tag to "Untagged", so a character killed during the 0.5 s wait
                    // does nothing here.
                    if (gameObject.tag == "Enemy")
                    {
                        AnotherPerson.GetComponent<Human>().Dead();
                        Run();
                        StartCoroutine(CZ.Restart());
                    }
                    break;
                case "Mag":
                    // Plays the BOMB sound for 1.8 s, then hides it and resumes toward target.
                    BOMB.SetActive(true);
                    BOMB.GetComponent<AudioSource>().Play();
                    yield return new WaitForSeconds(1.8f);
                    BOMB.SetActive(false);
                    TerroristNav.SetDestination(target.transform.position);
                    break;
                default:
                    // Resumes toward the target OnTriggerEnter picked.
                    TerroristNav.SetDestination(target.transform.position);
                    break;
            }
        }
        // Reached only after the follow-up's own waits; for Liam that is 35 + 11 + 5 = 51 s after
        // Idle started.
        animHuman.SetBool("Idle", false);
        yield return new WaitForSeconds(1f);
        if (name == "Remy" || name == "Liam" || name == "Sam2")
        {
            // For these names the phone is set to t 1 s after idling ends.
            Phone.SetActive(t);
        }

    }

    public void Dead()
    {
        if (name == "Remy" || name == "Liam" || name == "CasualMan1")
        {
            Phone.SetActive(false);
            Box.SetActive(false);
        }
        animHuman.SetTrigger("Dead");
        // The agent is enabled so it can be stopped.
        if (!TerroristNav.enabled)
        {
            TerroristNav.enabled = true;
        }
        TerroristNav.Stop();

        // Dropping the tag makes checks for "Enemy" or "Citizen", as in KillInfo and the
        // KillerKnight follow-up, stop matching this character.
        tag = "Untagged";
    }

    /// <summary>
    /// The return value is 0 on every path.
    /// </summary>
    public int Run()
    {
        if (!TerroristNav.enabled)
        {
            TerroristNav.enabled = true;
        }
        // These names leave after re-enabling the agent but before firstFire is set, so they keep
        // moving as before and still react to triggers.
        if (gameObject.name == "DrunkenMale" || gameObject.name == "Scotty" || gameObject.name == "GrandPa" || (gameObject.name == "KillerGirl" && gameObject.tag == "Enemy"))
        {
            return 0;
        }
        if (name == "Remy" || name == "Liam" || name == "CasualMan1")
        {
            Phone.SetActive(false);
            Box.SetActive(false);
        }
        if (name == "BodyGuard1" || name == "BodyGuard2")
        {
            // With zero angular speed the agent does not turn toward its path; BodyGuard2 also
            // shows its pistol.
            TerroristNav.angularSpeed = 0;
            if (name == "BodyGuard2")
            {
                Pistol.SetActive(true);
            }
        }
        // RunPoints must not be empty; the pick overwrites the wander target.
        target = RunPoints[Random.Range(0, RunPoints.Length)];
        TerroristNav.SetDestination(target.transform.position);
        animHuman.SetTrigger("Run");
        // From here on OnTriggerEnter ignores this character unless it is named "Alexia".
        firstFire = true;
        // Flee speed by name: Maya 1.6, Remy 3.9, Seller 2.5, and unlisted names 3.2.
        if (name == "Maya" || name == "BodyGuard2")
        {
            TerroristNav.speed = 1.6f;
        }
        else if (name == "Remy" || name == "BlackMan")
        {
            TerroristNav.speed = 3.9f;
        }
        else if (name == "Liam" || name == "Biker" || name == "Diller1" || name == "SportGuy1" || name == "Dancer2" || name == "Narkoman")
        {
            TerroristNav.speed = 3.5f;
        }
        else if (name == "SexyScylla" || name == "SexyScylla1" || name == "Worker1")
        {
            TerroristNav.speed = 2f;
        }
        else if (name == "Boss" || name == "BodyGuard1")
        {
            TerroristNav.speed = 1.9f;
        }
        else if (name == "Seller")
        {
            TerroristNav.speed = 2.5f;
        }
        else
        {
            TerroristNav.speed = 3.2f;
        }
        return 0;
    }

    void Update()
    {
    }
}

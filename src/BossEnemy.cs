/*
 * Runs a two-phase boss fight. On load it builds one of two room layouts: if the save is marked
 * beaten, the room is broken and the boss hidden; otherwise the room is whole and the trigger is
 * armed. StartCutScene flies the boss to middlePoint through Update, then StartIntroCutScene
 * screams and calls FightLogic.EndBossIntro. Attacks are coroutines that NextMove picks from state
 * and attackIndex. Each attack ends by calling countToNextMove, which schedules NextMove again, so
 * the cycle chains itself. Hurt lowers life, starts Roar into phase 2 at 50 or below and Die at 0,
 * while Stun pauses the cycle until recovery resumes it.
 */
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Its save object carries the beaten flag. StartPostSaveLoad reads it to choose the room layout,
/// and Die sets it.
/// </summary>
public class BossEnemy : SaveableMonoBehaviour<NekraniosSave>
{
	[Header("Scripts")]
	public BossFight FightLogic;

	/// <summary>
	/// p is the player's script: Die uses it to freeze movement and mark the fight won. Player is
	/// the GameObject that fireballs aim at, and Die calls Save on its Player component.
	/// </summary>
	public Player p;

	public GameObject Player;

	public GameObject BossTrigger;

	/// <summary>
	/// Its maximum is taken from life at load, and Update copies life into it every frame.
	/// </summary>
	public Slider healthbar;

	public Animator BossNameAnim;

	public TextMeshProUGUI bossTitleText;

	public TextMeshProUGUI bossNameText;

	public GameObject HurtParticles;

	/// <summary>
	/// Delay in seconds that countToNextMove waits before calling NextMove; Roar sets it to 0.5 for
	/// phase 2.
	/// </summary>
	public float timeBetweenAttacks;

	/// <summary>
	/// Position in the three-attack cycle of the current state: NextMove runs attack 0, 1 or 2,
	/// then steps to the next one and wraps 2 back to 0.
	/// </summary>
	public int attackIndex;

	/// <summary>
	/// life starts at 150 and sets the health bar maximum. Hurt starts Roar once it drops to 50 or
	/// below in state 1, and starts Die at 0 or below.
	/// </summary>
	[Header("Stats")]
	public int life = 150;

	private float pitchVoice = 1f;

	/// <summary>
	/// Fight phase: 1 until Roar sets it to 2. NextMove and LaunchFireBalls branch on it, and any
	/// other value runs no attack.
	/// </summary>
	public int state = 1;

	[Header("Components")]
	public Rigidbody2D rb;

	/// <summary>
	/// Assigned only in StartCutScene, so that coroutine has to run before any attack, Roar, Stun
	/// or Die uses anim.
	/// </summary>
	private Animator anim;

	public ParticleSystem ScreamVFX;

	public Animator WhiteScreen;

	public GameObject BossTeleportParticles;

	public ParticleSystem FireSäuleLeft;

	public ParticleSystem FireSäuleRight;

	public BoxCollider2D SäuleLinksColl;

	public BoxCollider2D SäuleRechtsColl;

	public ParticleSystem AuraPhase2;

	public GameObject AuraLight;

	public float stompSpeed = 3f;

	/// <summary>
	/// Set by StartCutScene. While it is true, Update steers the boss to middlePoint, and it is
	/// cleared on arrival.
	/// </summary>
	[Header("Bools")]
	public bool flyDownIntro;

	public bool TapToContinue;

	/// <summary>
	/// Set by Die; from then on Hurt ignores all damage.
	/// </summary>
	public bool dying;

	/// <summary>
	/// True from a Stun until its timer or RecoverAfter4HitsWhenStunned ends it. It blocks NextMove
	/// and makes Hurt count hits.
	/// </summary>
	public bool isStunned;

	public GameObject GanzerRaum;

	public GameObject KaputterRaum;

	[Header("Boss Positions")]
	public Transform middlePoint;

	public Transform BossPosBeiKette;

	[Header("Ketten Attacke")]
	public GameObject SchwingKette;

	public GameObject KettePos;

	public GameObject KetteSpawnVFX;

	public GameObject[] KettenParts;

	public GameObject ThrowableSpike;

	public GameObject SpikeAnKette;

	public GameObject CinematicAnim;

	public ParticleSystem DeckeBreakVFX;

	public ParticleSystem DeckeBreakVFX2;

	[Header("Feuerball")]
	public GameObject Feuerball;

	public System.Collections.Generic.List<GameObject> Feuerbälle;

	public Transform[] FeuerballPoints;

	[Header("Feuer Feger")]
	public ParticleSystem FegeFeuerPart;

	public GameObject FegerFeuerLicht;

	public PolygonCollider2D FegeFeuerCollider;

	public Transform LeftFegeFeuerPoint;

	public Transform RightFegeFeuerPoint;

	[Header("Wildschweine")]
	public Transform WildschweinSpawnPointLeft;

	public Transform WildschweinSpawnPointRight;

	public GameObject Wildschwein;

	/// <summary>
	/// Set by FeuerFeger once the sweep is live; Update then drives the boss toward
	/// currentFeuerfegerGoal and ends the sweep on arrival.
	/// </summary>
	public bool moveTowardsFegefeuerDirection;

	/// <summary>
	/// Gates NextMove, Hurt and Stun. StartPostSaveLoad, Roar and Die clear it, and Roar sets it
	/// again at its end.
	/// </summary>
	public bool canBeHitted;

	public Transform currentFeuerfegerGoal;

	public Transform WarnzeichenLinks;

	public Transform WarnzeichenRechts;

	public GameObject Warnzeichen;

	/// <summary>
	/// The throwable spike created by SpikeFallOffChain and later removed by deleteCurrentBall.
	/// </summary>
	public GameObject currentFallenSpike;

	public GameObject DeathParticles;

	/// <summary>
	/// Local-space bounds that Update clamps the boss into every frame, which also limits the sweep
	/// and the Stun knockback.
	/// </summary>
	public float yLimitUp;

	public float yLimitDown = -2.793f;

	public float xLimitR;

	public float xLimitL;

	public CapsuleCollider2D StunCollider;

	public CapsuleCollider2D normalCollider;

	/// <summary>
	/// Hits taken while stunned; Stun and every recovery reset it to 0.
	/// </summary>
	public float hitCounterWhenStunned;

	public string Name = "Nekranio";

	public GameObject TypeIndicator;

	/// <summary>
	/// Once the count of hits taken while stunned reaches this value, Hurt ends the stun early.
	/// </summary>
	public float hitCounterToRecoverMax = 6f;

	/// <summary>
	/// Colliders of the broken room. They are enabled while the boss is unbeaten, and disabled
	/// after Die or on a load with the beaten flag.
	/// </summary>
	public Collider2D[] colliderRaumKaputt;

	public SpriteRenderer kaputterRaumSpriteR;

	public Sprite halbKaputtRaum;

	public Sprite GanzKaputtRaum;

	/// <summary>
	/// Runs after the save is loaded. It resets hit state and the health bar, then picks a layout.
	/// If beaten, it shows the fully broken room, turns these colliders off and hides the boss.
	/// Otherwise it shows the whole room with the trigger active, turns the colliders on and sets
	/// the half-broken sprite for the intro.
	/// </summary>
	protected override void StartPostSaveLoad()
	{
		canBeHitted = false;
		// The maximum comes from life as it is at this point, so a changed inspector life rescales
		// the bar.
		healthbar.maxValue = life;
		healthbar.value = healthbar.maxValue;
		SwitchToNormalCollider();
		hitCounterWhenStunned = 0f;
		if (save.beaten)
		{
			BossTrigger.SetActive(false);
			KaputterRaum.SetActive(true);
			GanzerRaum.SetActive(false);
			Collider2D[] array = colliderRaumKaputt;
			foreach (Collider2D collider2D in array)
			{
				collider2D.enabled = false;
			}
			kaputterRaumSpriteR.sprite = GanzKaputtRaum;
			// Deactivating the boss here keeps its Update and fight code from running in a room
			// already won.
			base.transform.gameObject.SetActive(false);
		}
		else
		{
			BossTrigger.SetActive(true);
			GanzerRaum.SetActive(true);
			KaputterRaum.SetActive(false);
			Collider2D[] array = colliderRaumKaputt;
			foreach (Collider2D collider2D2 in array)
			{
				collider2D2.enabled = true;
			}
			kaputterRaumSpriteR.sprite = halbKaputtRaum;
		}
	}

	public void SwitchToNormalCollider()
	{
		normalCollider.enabled = true;
		StunCollider.enabled = false;
	}

	public void SwitchToStunCollider()
	{
		StunCollider.enabled = true;
		normalCollider.enabled = false;
	}

	/// <summary>
	/// Each frame this handles the intro flight and the fire sweep movement, syncs the health bar
	/// and clamps the position.
	/// </summary>
	private void Update()
	{
		// Flies toward middlePoint at 2 units per second. The 0.1 margin is the arrival radius,
		// since a moving body rarely lands exactly on the point.
		if (flyDownIntro && Vector2.Distance(base.transform.position, middlePoint.position) >= 0.1f)
		{
			Vector2 vector = middlePoint.position - base.transform.position;
			vector.Normalize();
			rb.velocity = vector * 2f;
		}
		else if (flyDownIntro && Vector2.Distance(base.transform.position, middlePoint.position) < 0.1f)
		{
			rb.velocity = Vector2.zero;
			flyDownIntro = false;
			// Arrival is the only place the intro scream starts, and flyDownIntro is cleared first
			// so it starts once.
			StartCoroutine(StartIntroCutScene());
		}
		if (moveTowardsFegefeuerDirection)
		{
			// Only the x coordinate is tested, with the boss moving at 10 units per second.
			// Reaching the far point stops the fire, its light and its collider and queues the
			// next attack, which FeuerFeger itself never does.
			if (currentFeuerfegerGoal == RightFegeFeuerPoint)
			{
				if (base.transform.position.x < RightFegeFeuerPoint.transform.position.x)
				{
					rb.velocity = Vector2.right * 10f;
				}
				else
				{
					rb.velocity = Vector2.zero;
					FegeFeuerPart.Stop();
					FegerFeuerLicht.SetActive(false);
					FegeFeuerCollider.enabled = false;
					moveTowardsFegefeuerDirection = false;
					countToNextMove();
				}
			}
			else if (currentFeuerfegerGoal == LeftFegeFeuerPoint)
			{
				if (base.transform.position.x > LeftFegeFeuerPoint.transform.position.x)
				{
					rb.velocity = Vector2.left * 10f;
				}
				else
				{
					rb.velocity = Vector2.zero;
					FegeFeuerPart.Stop();
					FegerFeuerLicht.SetActive(false);
					FegeFeuerCollider.enabled = false;
					moveTowardsFegefeuerDirection = false;
					countToNextMove();
				}
			}
		}
		healthbar.value = life;
		// Clamps local position into the limit box. With xLimitL -5 and xLimitR 5, a local x of 7
		// becomes 5 and -6 becomes -5; y is held between yLimitDown and yLimitUp.
		base.transform.localPosition = new Vector2(Mathf.Clamp(base.transform.localPosition.x, xLimitL, xLimitR), Mathf.Clamp(base.transform.localPosition.y, yLimitDown, yLimitUp));
	}

	/// <summary>
	/// Starts the entrance: sets flyDownIntro for Update, caches the Animator, breaks the ceiling
	/// and shows the name card for three seconds. The title follows the Sprache preference: 1 gives
	/// one text and 0 the other, while any other value leaves the text unchanged.
	/// </summary>
	public IEnumerator StartCutScene()
	{
		flyDownIntro = true;
		anim = GetComponent<Animator>();
		yield return new WaitForSeconds(1f);
		DeckeBreakVFX.Play();
		DeckeBreakVFX2.Play();
		GameObject.FindWithTag("Sound").GetComponent<SoundManager>().StoneBreak(base.transform.position);
		yield return new WaitForSeconds(2f);
		BossNameAnim.gameObject.SetActive(value: true);
		if (PlayerPrefs.GetInt("Sprache") == 1)
		{
			bossTitleText.text = "Inselwächter";
		}
		if (PlayerPrefs.GetInt("Sprache") == 0)
		{
			bossTitleText.text = "Island Guard";
		}
		bossNameText.text = "Nekranios";
		yield return new WaitForSeconds(3f);
		BossNameAnim.SetTrigger("Out");
		yield return new WaitForSeconds(0.5f);
		BossNameAnim.gameObject.SetActive(value: false);
	}

	/// <summary>
	/// Started by Update on arrival. It screams with a camera shake, then uses a white flash to
	/// cover the swap from the whole room to the broken one, and finally hands control back through
	/// FightLogic.EndBossIntro.
	/// </summary>
	public IEnumerator StartIntroCutScene()
	{
		yield return new WaitForSeconds(1f);
		anim.SetTrigger("Scream");
		yield return new WaitForSeconds(0.5f);
		Camera.main.GetComponent<CamerFollow>().StartShake(3f, 0.08f);
		ScreamVFX.Play();
		GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Nekranios_Scream();
		yield return new WaitForSeconds(3f);
		WhiteScreen.gameObject.SetActive(value: true);
		yield return new WaitForSeconds(0.5f);
		// The swap happens half a second into the white screen, so it is covered.
		KaputterRaum.SetActive(true);
		GanzerRaum.SetActive(false);
		anim.SetTrigger("ScreamEnd");
		ScreamVFX.Stop();
		yield return new WaitForSeconds(2f);
		WhiteScreen.gameObject.SetActive(value: false);
		FightLogic.EndBossIntro();
	}

	/// <summary>
	/// Teleports to the middle, spawns fireballs, then fires them at the player one per second,
	/// oldest first. State 1 spawns two balls at points 2 and 0 in random order and fires them at
	/// speed 9. State 2 spawns three at points 0, 1 and 2 in one of three orders and fires them at
	/// speed 12. Each ball gets this boss as its boss reference.
	/// </summary>
	public IEnumerator LaunchFireBalls()
	{
		Feuerbälle.Clear();
		// The teleport effect plays only when the boss actually moved.
		if (base.transform.position != middlePoint.transform.position)
		{
			base.transform.position = middlePoint.transform.position;
			Object.Instantiate(BossTeleportParticles, base.transform.position, Quaternion.identity);
		}
		rb.velocity = Vector2.zero;
		int RandomInt;
		if (state == 1)
		{
			RandomInt = Random.Range(0, 2);
			if (RandomInt == 0)
			{
				GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Feuerball_Spawn();
				GameObject newFeuerBall = Object.Instantiate(Feuerball, FeuerballPoints[2].transform.position, Quaternion.identity);
				Feuerbälle.Add(newFeuerBall);
				newFeuerBall.GetComponent<NekraniosFeuerball>().boss = this;
				yield return new WaitForSeconds(1f);
				GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Feuerball_Spawn();
				GameObject newFeuerBall2 = Object.Instantiate(Feuerball, FeuerballPoints[0].transform.position, Quaternion.identity);
				Feuerbälle.Add(newFeuerBall2);
				newFeuerBall2.GetComponent<NekraniosFeuerball>().boss = this;
				yield return new WaitForSeconds(1f);
			}
			if (RandomInt == 1)
			{
				GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Feuerball_Spawn();
				GameObject newFeuerBall3 = Object.Instantiate(Feuerball, FeuerballPoints[0].transform.position, Quaternion.identity);
				Feuerbälle.Add(newFeuerBall3);
				newFeuerBall3.GetComponent<NekraniosFeuerball>().boss = this;
				yield return new WaitForSeconds(1f);
				GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Feuerball_Spawn();
				GameObject newFeuerBall4 = Object.Instantiate(Feuerball, FeuerballPoints[2].transform.position, Quaternion.identity);
				Feuerbälle.Add(newFeuerBall4);
				newFeuerBall4.GetComponent<NekraniosFeuerball>().boss = this;
				yield return new WaitForSeconds(1f);
			}
			yield return new WaitForSeconds(1f);
			// Index 0 holds the oldest unfired ball. Removing it after launch makes the next ball
			// index 0, so the list only ever holds balls still waiting.
			Feuerbälle[0].GetComponent<NekraniosFeuerball>().direction = getDirection(Feuerbälle[0], Player);
			Feuerbälle[0].GetComponent<NekraniosFeuerball>().speed = 9f;
			Feuerbälle[0].GetComponent<NekraniosFeuerball>().fly = true;
			Feuerbälle.Remove(Feuerbälle[0]);
			yield return new WaitForSeconds(1f);
			Feuerbälle[0].GetComponent<NekraniosFeuerball>().direction = getDirection(Feuerbälle[0], Player);
			Feuerbälle[0].GetComponent<NekraniosFeuerball>().speed = 9f;
			Feuerbälle[0].GetComponent<NekraniosFeuerball>().fly = true;
			Feuerbälle.Remove(Feuerbälle[0]);
		}
		// State changes only inside Roar, which Hurt starts right after StopAllCoroutines, so one
		// block runs per call.
		if (state == 2)
		{
			RandomInt = Random.Range(0, 3);
			if (RandomInt == 0)
			{
				GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Feuerball_Spawn();
				GameObject newFeuerBall5 = Object.Instantiate(Feuerball, FeuerballPoints[0].transform.position, Quaternion.identity);
				Feuerbälle.Add(newFeuerBall5);
				newFeuerBall5.GetComponent<NekraniosFeuerball>().boss = this;
				yield return new WaitForSeconds(1f);
				GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Feuerball_Spawn();
				GameObject newFeuerBall6 = Object.Instantiate(Feuerball, FeuerballPoints[1].transform.position, Quaternion.identity);
				Feuerbälle.Add(newFeuerBall6);
				newFeuerBall6.GetComponent<NekraniosFeuerball>().boss = this;
				yield return new WaitForSeconds(1f);
				GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Feuerball_Spawn();
				GameObject newFeuerBall7 = Object.Instantiate(Feuerball, FeuerballPoints[2].transform.position, Quaternion.identity);
				Feuerbälle.Add(newFeuerBall7);
				newFeuerBall7.GetComponent<NekraniosFeuerball>().boss = this;
			}
			if (RandomInt == 1)
			{
				GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Feuerball_Spawn();
				GameObject newFeuerBall8 = Object.Instantiate(Feuerball, FeuerballPoints[1].transform.position, Quaternion.identity);
				Feuerbälle.Add(newFeuerBall8);
				newFeuerBall8.GetComponent<NekraniosFeuerball>().boss = this;
				yield return new WaitForSeconds(1f);
				GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Feuerball_Spawn();
				GameObject newFeuerBall9 = Object.Instantiate(Feuerball, FeuerballPoints[0].transform.position, Quaternion.identity);
				Feuerbälle.Add(newFeuerBall9);
				newFeuerBall9.GetComponent<NekraniosFeuerball>().boss = this;
				yield return new WaitForSeconds(1f);
				GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Feuerball_Spawn();
				GameObject newFeuerBall10 = Object.Instantiate(Feuerball, FeuerballPoints[2].transform.position, Quaternion.identity);
				Feuerbälle.Add(newFeuerBall10);
				newFeuerBall10.GetComponent<NekraniosFeuerball>().boss = this;
				yield return new WaitForSeconds(2f);
			}
			if (RandomInt == 2)
			{
				GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Feuerball_Spawn();
				GameObject newFeuerBall11 = Object.Instantiate(Feuerball, FeuerballPoints[2].transform.position, Quaternion.identity);
				Feuerbälle.Add(newFeuerBall11);
				newFeuerBall11.GetComponent<NekraniosFeuerball>().boss = this;
				yield return new WaitForSeconds(1f);
				GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Feuerball_Spawn();
				GameObject newFeuerBall12 = Object.Instantiate(Feuerball, FeuerballPoints[1].transform.position, Quaternion.identity);
				Feuerbälle.Add(newFeuerBall12);
				newFeuerBall12.GetComponent<NekraniosFeuerball>().boss = this;
				yield return new WaitForSeconds(1f);
				GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Feuerball_Spawn();
				GameObject newFeuerBall13 = Object.Instantiate(Feuerball, FeuerballPoints[0].transform.position, Quaternion.identity);
				Feuerbälle.Add(newFeuerBall13);
				newFeuerBall13.GetComponent<NekraniosFeuerball>().boss = this;
				yield return new WaitForSeconds(2f);
			}
			Feuerbälle[0].GetComponent<NekraniosFeuerball>().direction = getDirection(Feuerbälle[0], Player);
			Feuerbälle[0].GetComponent<NekraniosFeuerball>().speed = 12f;
			Feuerbälle[0].GetComponent<NekraniosFeuerball>().fly = true;
			Feuerbälle.Remove(Feuerbälle[0]);
			yield return new WaitForSeconds(1f);
			Feuerbälle[0].GetComponent<NekraniosFeuerball>().direction = getDirection(Feuerbälle[0], Player);
			Feuerbälle[0].GetComponent<NekraniosFeuerball>().speed = 12f;
			Feuerbälle[0].GetComponent<NekraniosFeuerball>().fly = true;
			Feuerbälle.Remove(Feuerbälle[0]);
			yield return new WaitForSeconds(1f);
			Feuerbälle[0].GetComponent<NekraniosFeuerball>().direction = getDirection(Feuerbälle[0], Player);
			Feuerbälle[0].GetComponent<NekraniosFeuerball>().speed = 12f;
			Feuerbälle[0].GetComponent<NekraniosFeuerball>().fly = true;
			Feuerbälle.Remove(Feuerbälle[0]);
		}
		Feuerbälle.Clear();
		yield return new WaitForSeconds(2f);
		rb.velocity = Vector2.zero;
		// Hands over to the next attack after a two-second pause.
		countToNextMove();
	}

	/// <summary>
	/// Returns the unit vector from one object to another. From (0,0) to (3,4) the difference (3,4)
	/// has length 5, giving (0.6,0.8). Unity's Normalize leaves a zero vector when the two
	/// positions coincide.
	/// </summary>
	public Vector2 getDirection(GameObject from, GameObject to)
	{
		Vector2 vector = to.transform.position - from.transform.position;
		vector.Normalize();
		return vector;
	}

	/// <summary>
	/// Target of the Invoke in SpawnKetten. The null test uses Unity's object comparison, so a
	/// spike already destroyed elsewhere is skipped and only the field is cleared.
	/// </summary>
	public void deleteCurrentBall()
	{
		if (currentFallenSpike != null)
		{
			Object.Instantiate(KetteSpawnVFX, currentFallenSpike.transform.position, Quaternion.identity);
			Object.Destroy(currentFallenSpike);
		}
		currentFallenSpike = null;
	}

	/// <summary>
	/// Chain attack: teleports to BossPosBeiKette and waits 1s. It then shows the spike and the
	/// swinging chain, with a spawn effect at each chain part, holds them for 6s, hides the chain
	/// and queues the next attack.
	/// </summary>
	public IEnumerator SpawnKetten()
	{
		base.transform.position = BossPosBeiKette.transform.position;
		Object.Instantiate(BossTeleportParticles, base.transform.position, Quaternion.identity);
		rb.velocity = Vector2.zero;
		yield return new WaitForSeconds(1f);
		SpikeAnKette.SetActive(value: true);
		anim.SetTrigger("ChainHold");
		SchwingKette.SetActive(value: true);
		SchwingKette.transform.position = KettePos.transform.position;
		GameObject[] kettenParts = KettenParts;
		foreach (GameObject K in kettenParts)
		{
			Object.Instantiate(KetteSpawnVFX, K.transform.position, Quaternion.identity);
		}
		yield return new WaitForSeconds(6f);
		SchwingKette.SetActive(value: false);
		anim.SetTrigger("Idle");
		// Removes the thrown spike 8s later by name. StopAllCoroutines does not cancel an Invoke,
		// so this still runs after a stun or phase change.
		Invoke("deleteCurrentBall", 8f);
		countToNextMove();
	}

	/// <summary>
	/// Phase-2 boar attack: a warning sign appears, then a boar half a second later, first from the
	/// left and two seconds after that from the right.
	/// </summary>
	public IEnumerator SpawnWildschwein()
	{
		rb.velocity = Vector2.zero;
		anim.SetTrigger("Idle");
		base.transform.position = BossPosBeiKette.transform.position;
		Object.Instantiate(BossTeleportParticles, base.transform.position, Quaternion.identity);
		yield return new WaitForSeconds(1f);
		Object.Instantiate(Warnzeichen, WarnzeichenLinks.position, Quaternion.identity);
		yield return new WaitForSeconds(0.5f);
		GameObject newWildschweinL = Object.Instantiate(Wildschwein, WildschweinSpawnPointLeft.position, Quaternion.identity);
		// The left boar gets scale x 1 with moveRight true, and the right one gets -1 with
		// moveRight false, so each faces the way it runs.
		newWildschweinL.transform.localScale = new Vector2(1f, 1f);
		newWildschweinL.GetComponent<MoveInDirection>().moveRight = true;
		yield return new WaitForSeconds(2f);
		Object.Instantiate(Warnzeichen, WarnzeichenRechts.position, Quaternion.identity);
		yield return new WaitForSeconds(0.5f);
		GameObject newWildschweinR = Object.Instantiate(Wildschwein, WildschweinSpawnPointRight.position, Quaternion.identity);
		newWildschweinR.transform.localScale = new Vector2(-1f, 1f);
		newWildschweinR.GetComponent<MoveInDirection>().moveRight = false;
		yield return new WaitForSeconds(1f);
		countToNextMove();
	}

	/// <summary>
	/// Fire sweep: picks a side at random, teleports there and starts the fire and light. After
	/// another 0.5s it enables the hit collider and hands movement to Update, so the fire shows
	/// before it can hit. This coroutine ends without queueing a move, because Update does that
	/// when the far point is reached.
	/// </summary>
	public IEnumerator FeuerFeger()
	{
		int SeitenRandomizer = Random.Range(0, 2);
		anim.SetTrigger("Idle");
		rb.velocity = Vector2.zero;
		if (SeitenRandomizer == 0)
		{
			base.transform.position = LeftFegeFeuerPoint.transform.position;
			Object.Instantiate(BossTeleportParticles, base.transform.position, Quaternion.identity);
			yield return new WaitForSeconds(0.5f);
			GetComponent<AudioSource>().Stop();
			currentFeuerfegerGoal = RightFegeFeuerPoint;
			FegeFeuerPart.Play();
			FegerFeuerLicht.SetActive(value: true);
			yield return new WaitForSeconds(0.5f);
			FegeFeuerCollider.enabled = true;
			moveTowardsFegefeuerDirection = true;
		}
		if (SeitenRandomizer == 1)
		{
			base.transform.position = RightFegeFeuerPoint.transform.position;
			Object.Instantiate(BossTeleportParticles, base.transform.position, Quaternion.identity);
			yield return new WaitForSeconds(0.5f);
			GetComponent<AudioSource>().Stop();
			currentFeuerfegerGoal = LeftFegeFeuerPoint;
			FegeFeuerPart.Play();
			FegerFeuerLicht.SetActive(value: true);
			yield return new WaitForSeconds(0.5f);
			FegeFeuerCollider.enabled = true;
			moveTowardsFegefeuerDirection = true;
		}
	}

	/// <summary>
	/// Phase change from 1 to 2. It clears unlaunched fireballs and the chain and screams at the
	/// middle. Under the white screen it switches to the fully broken room and turns on the aura
	/// and both fire pillars with their colliders. It also resets the cycle to start with
	/// fireballs, 0.5s apart. canBeHitted stays false until the end, so no damage, stun or queued
	/// NextMove lands during the scene.
	/// </summary>
	public IEnumerator Roar()
	{
		canBeHitted = false;
		DestroyCurrentFireBälle();
		DestroyCurrentKette();
		anim.SetTrigger("Idle");
		rb.velocity = Vector2.zero;
		base.transform.position = middlePoint.transform.position;
		Object.Instantiate(BossTeleportParticles, base.transform.position, Quaternion.identity);
		yield return new WaitForSeconds(0.5f);
		anim.SetTrigger("Scream");
		yield return new WaitForSeconds(0.5f);
		Camera.main.GetComponent<CamerFollow>().StartShake(3f, 0.08f);
		GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Nekranios_Scream();
		ScreamVFX.Play();
		yield return new WaitForSeconds(3f);
		WhiteScreen.gameObject.SetActive(value: true);
		yield return new WaitForSeconds(0.5f);
		KaputterRaum.SetActive(true);
		GanzerRaum.SetActive(false);
		kaputterRaumSpriteR.sprite = GanzKaputtRaum;
		AuraPhase2.Play();
		AuraLight.SetActive(value: true);
		FireSäuleLeft.Play();
		FireSäuleRight.Play();
		SäuleLinksColl.enabled = true;
		SäuleRechtsColl.enabled = true;
		timeBetweenAttacks = 0.5f;
		attackIndex = 0;
		state = 2;
		anim.SetTrigger("ScreamEnd");
		ScreamVFX.Stop();
		yield return new WaitForSeconds(1f);
		WhiteScreen.gameObject.SetActive(value: false);
		canBeHitted = true;
		countToNextMove();
	}

	/// <summary>
	/// Starts the attack for the current state and attackIndex: phase 1 cycles fireballs, chain,
	/// sweep, and phase 2 cycles fireballs, chain, boars. StopAllCoroutines first cancels any
	/// attack coroutine still running. While stunned or not hittable the call does nothing and
	/// nothing reschedules it. In this class the cycle then resumes only through Stun,
	/// RecoverAfter4HitsWhenStunned or Roar.
	/// </summary>
	public void NextMove()
	{
		if (!isStunned && canBeHitted)
		{
			switch (state)
			{
			case 1:
				switch (attackIndex)
				{
				case 0:
					StopAllCoroutines();
					StartCoroutine(LaunchFireBalls());
					attackIndex++;
					break;
				case 1:
					StopAllCoroutines();
					StartCoroutine(SpawnKetten());
					attackIndex++;
					break;
				case 2:
					StopAllCoroutines();
					StartCoroutine(FeuerFeger());
					attackIndex = 0;
					break;
				}
				break;
			case 2:
				switch (attackIndex)
				{
				case 0:
					StopAllCoroutines();
					StartCoroutine(LaunchFireBalls());
					attackIndex++;
					break;
				case 1:
					StopAllCoroutines();
					StartCoroutine(SpawnKetten());
					attackIndex++;
					break;
				case 2:
					StopAllCoroutines();
					StartCoroutine(SpawnWildschwein());
					attackIndex = 0;
					break;
				}
				break;
			}
		}
	}

	/// <summary>
	/// Called by name through Invoke, so renaming NextMove means changing this string. A queued
	/// call still fires if the boss is stunned by then, and NextMove's guard drops it.
	/// </summary>
	public void countToNextMove()
	{
		Invoke("NextMove", timeBetweenAttacks);
	}

	/// <summary>
	/// Swaps the spike on the chain for a free throwable copy at the same position and rotation,
	/// and keeps it in currentFallenSpike for later removal.
	/// </summary>
	public void SpikeFallOffChain(GameObject Spike)
	{
		GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Dungeon1_Küche_KesselHit(base.transform.position);
		currentFallenSpike = Object.Instantiate(ThrowableSpike, Spike.transform.position, Spike.transform.rotation);
		Spike.SetActive(value: false);
	}

	/// <summary>
	/// Acts only while hittable. It cancels the sweep and running attacks, clears projectiles,
	/// switches to the stun collider and knocks the boss down. isStunned is set before Hurt(15), so
	/// that hit counts as the first stunned hit and Hurt skips its flash; this coroutine flashes
	/// the hurt material itself for 0.5s. After 10 more seconds it restores the idle state and
	/// starts the next attack directly.
	/// </summary>
	public IEnumerator Stun()
	{
		if (canBeHitted)
		{
			Camera.main.GetComponent<CamerFollow>().StartShake(0.1f, 0.2f);
			hitCounterWhenStunned = 0f;
			rb.velocity = Vector2.zero;
			FegeFeuerPart.Stop();
			FegerFeuerLicht.SetActive(value: false);
			FegeFeuerCollider.enabled = false;
			moveTowardsFegefeuerDirection = false;
			StopAllCoroutines();
			GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Nekranios_Hurt();
			DestroyCurrentFireBälle();
			DestroyCurrentKette();
			GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Dungeon1_Küche_KesselHit(base.transform.position);
			SwitchToStunCollider();
			isStunned = true;
			Hurt(15);
			anim.SetTrigger("Stun");
			rb.AddForce(Vector2.down * 15f, ForceMode2D.Impulse);
			GetComponent<AudioSource>().Play();
			GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().hurtMat;
			yield return new WaitForSeconds(0.5f);
			GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;
			yield return new WaitForSeconds(10f);
			GetComponent<AudioSource>().Stop();
			anim.SetTrigger("Idle");
			SwitchToNormalCollider();
			hitCounterWhenStunned = 0f;
			isStunned = false;
			NextMove();
		}
	}

	/// <summary>
	/// Ends a stun early with the same restore steps Stun performs after its wait, then starts the
	/// next attack at once.
	/// </summary>
	public void RecoverAfter4HitsWhenStunned()
	{
		GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;
		StopAllCoroutines();
		hitCounterWhenStunned = 0f;
		SwitchToNormalCollider();
		isStunned = false;
		GetComponent<AudioSource>().Stop();
		anim.SetTrigger("Idle");
		NextMove();
	}

	/// <summary>
	/// Applies damage only while alive and hittable, first counting the hit if stunned. With
	/// hitCounterToRecoverMax 6, Stun's own hit counts 1; the fifth hit after it reaches 6,
	/// recovers and still deals damage. In phase 1, life 60 hit for 15 drops to 45 and starts Roar.
	/// Life 55 hit for 60 drops to -5, starts Roar and then Die, whose StopAllCoroutines cancels
	/// the Roar just started.
	/// </summary>
	public void Hurt(int Dmg)
	{
		if (!dying && canBeHitted)
		{
			if (isStunned)
			{
				hitCounterWhenStunned += 1f;
			}
			if (isStunned && hitCounterWhenStunned >= hitCounterToRecoverMax)
			{
				RecoverAfter4HitsWhenStunned();
			}
			life -= Dmg;
			// Plays the Hurt trigger on the nearest Animator found on the health bar or one of its
			// parents.
			healthbar.GetComponentInParent<Animator>().SetTrigger("Hurt");
			if (!isStunned)
			{
				GetComponent<SpriteRenderer>().material = GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().hurtMat;
				// Invoked by name, so the flash reverts after 0.1s.
				Invoke("matToDefault", 0.1f);
			}
			Object.Instantiate(HurtParticles, base.transform.position, Quaternion.Euler(-90f, 0f, 0f));
			if (life <= 50 && state == 1)
			{
				StopAllCoroutines();
				StartCoroutine(Roar());
			}
			if (life <= 0 && !dying)
			{
				StopAllCoroutines();
				StartCoroutine(Die());
			}
		}
	}

	/// <summary>
	/// Death sequence: blocks further hits, clears attacks, freezes the player, teleports to
	/// BossPosBeiKette and screams. Under the white screen it hides the bar, explodes, stops the
	/// pillars and music, signals FightLogic and records the win.
	/// </summary>
	public IEnumerator Die()
	{
		canBeHitted = false;
		DestroyCurrentFireBälle();
		DestroyCurrentKette();
		anim.SetTrigger("Idle");
		normalCollider.enabled = false;
		dying = true;
		p.canMove = false;
		p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
		rb.velocity = Vector2.zero;
		base.transform.position = BossPosBeiKette.transform.position;
		Object.Instantiate(BossTeleportParticles, base.transform.position, Quaternion.identity);
		rb.velocity = Vector2.zero;
		yield return new WaitForSeconds(0.5f);
		rb.velocity = Vector2.zero;
		base.transform.position = BossPosBeiKette.transform.position;
		rb.velocity = Vector2.zero;
		anim.SetTrigger("Scream");
		yield return new WaitForSeconds(0.5f);
		Camera.main.GetComponent<CamerFollow>().StartShake(3f, 0.08f);
		GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Nekranios_Scream();
		GameObject.FindWithTag("Sound").GetComponent<SoundManager>().SwapToDefaultAudio();
		ScreamVFX.Play();
		yield return new WaitForSeconds(3f);
		WhiteScreen.gameObject.SetActive(value: true);
		ScreamVFX.Stop();
		yield return new WaitForSeconds(0.5f);
		healthbar.gameObject.SetActive(value: false);
		GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Nekranios_Explosion();
		Object.Instantiate(DeathParticles, new Vector2(base.transform.position.x, base.transform.position.y + 1f), Quaternion.identity);
		FireSäuleLeft.Stop();
		FireSäuleRight.Stop();
		SäuleLinksColl.enabled = false;
		SäuleRechtsColl.enabled = false;
		GameObject.FindWithTag("Sound").GetComponent<SoundManager>().SwapTrack(null);
		FightLogic.TriggerTemuEventAfterFight();
		// Both win flags are set before Player.Save is called.
		p.save.nekrosiGeschafft = true;
		save.beaten = true;
		this.Player.GetComponent<Player>().Save();
		GetComponent<SpriteRenderer>().enabled = false;
		yield return new WaitForSeconds(1f);
		WhiteScreen.gameObject.SetActive(value: false);
		// Leaves the broken-room colliders off and the boss inactive, matching what
		// StartPostSaveLoad builds for a beaten save.
		Collider2D[] array = colliderRaumKaputt;
		foreach (Collider2D collider2D in array)
		{
			collider2D.enabled = false;
		}
		base.transform.gameObject.SetActive(value: false);
	}

	/// <summary>
	/// Target of the Invoke in Hurt; restores the normal material from the MaterialHolder object.
	/// </summary>
	public void matToDefault()
	{
		GetComponent<SpriteRenderer>().material = GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;
	}

	/// <summary>
	/// Only balls not yet launched remain in the list, so flying balls are left alone. Each removed
	/// ball leaves a teleport effect.
	/// </summary>
	public void DestroyCurrentFireBälle()
	{
		if (Feuerbälle.Count > 0)
		{
			foreach (GameObject Fball in Feuerbälle)
			{
				Object.Instantiate(BossTeleportParticles, Fball.transform.position, Quaternion.identity);
				Object.Destroy(Fball);
			}
			Feuerbälle.Clear();
		}
	}

	/// <summary>
	/// Checks activeInHierarchy, so it does nothing when the chain is already hidden; the fallen
	/// spike is left to deleteCurrentBall.
	/// </summary>
	public void DestroyCurrentKette()
	{
		if (SchwingKette.activeInHierarchy)
		{
			SchwingKette.SetActive(value: false);
			GameObject[] kettenParts = KettenParts;
			foreach (GameObject K in kettenParts)
			{
				Object.Instantiate(KetteSpawnVFX, K.transform.position, Quaternion.identity);
			}
		}
	}
}

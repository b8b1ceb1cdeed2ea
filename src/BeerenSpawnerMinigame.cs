/*
 * Runs the berry-catching minigame. Enabling it resets score to 0 and life to 3, moves the player
 * in and starts a countdown that freezes the player; after it, startToSpawn launches the spawn
 * loop. Each berry reports back through beereGefangen or LebenVerloren, and Schwierigkeit sets
 * both fall speed and spawn delay from the score. Tab or the controller menu button pauses into a
 * quit dialogue that resumes through weiterFliegen or quits through MinigameAbbrechen. When life
 * runs out, the end screen opens with EndMinigame as its callback, and 25 berries count as a pass.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class BeerenSpawnerMinigame : MonoBehaviour
{
	public Transform spawnPointLeft;
	public Transform SpawnPointRight;

	public float delayBetweenSpawns;
	public float fallSpeed;

	public GameObject Beere;
	public bool spawnBeeren;

	public TextMeshProUGUI scoreText;
	public TextMeshProUGUI lifeText;

	public TextMeshProUGUI scoreTitleText;
	public TextMeshProUGUI lifeTitleText;

	public GameObject Korb;

	Player p;

	/// <summary>
	/// Live berries: each berry removes itself when it lands or is caught, and the lose, pause and
	/// quit paths walk this list.
	/// </summary>
	public List<GameObject> Beeren;
	public Vector2 playerInMinigamePosition;
	public Vector2 playerInWorldPosition;

	public Camera jungelCam, minigameCam;

	public int score, life;
	public int schwierigkeit;

	//Dialogue
	public GameObject DialogueUI;
	public TextMeshProUGUI dialogueText;
	public TextMeshProUGUI dialogueName;
	public Image dialogueIcon;
	public Sprite FischSprite;

	//Buttons
	public Button ÖffnenButton;
	public Button VerlassenButton;

	public GameObject TypeIndicator;


	public bool gameRunning;

	public Transform PosInMinigame;
	public Transform PosInWorld;

	public NPC_RoteBlume roteBlume;

	public Transform itemHoldPoint;

	/// <summary>
	/// Handle of the running spawn loop, kept so startToSpawn can stop an older one.
	/// </summary>
	Coroutine spawnLoop;


    void Start()
	{
		p = GameObject.FindWithTag("Player").GetComponent<Player>();
	}

	public void OnEnable()
	{
		score = 0;
		life = 3;

		// OnEnable runs before Start on the first activation, so the player is looked up here as
		// well.
		p = GameObject.FindWithTag("Player").GetComponent<Player>();
		p.transform.position = playerInMinigamePosition;


		StartCoroutine(startCountDown());

		// Sprache 1 gives German labels and 0 gives English; any other stored value leaves the
		// labels as they are.
		if (PlayerPrefs.GetInt("Sprache", 0) == 1)
        {
			lifeTitleText.text = "Leben:";
			scoreTitleText.text = "Beeren:";
        }
		if (PlayerPrefs.GetInt("Sprache", 0) == 0)
        {
			lifeTitleText.text = "Life:";
			scoreTitleText.text = "Berrys:";
        }
	}

	/// <summary>
	/// Freezes the player, then shows 3, 2, 1 and the go text one second apart; about five seconds
	/// after enabling, the player is released and spawning starts.
	/// </summary>
	public IEnumerator startCountDown()
    {
		FindObjectOfType<InventoryManager>().OpenMinigame();
		p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
		p.GetComponent<Rigidbody2D>().isKinematic = true;
		p.canMove = false;

		yield return new WaitForSeconds(1f);
		GameObject.Find("CountDownText").GetComponent<TextMeshProUGUI>().enabled = true;
		FindObjectOfType<SoundManager>().CountDownBeep();
		GameObject.Find("CountDownText").GetComponent<TextMeshProUGUI>().text = "3";
		yield return new WaitForSeconds(1f);
		FindObjectOfType<SoundManager>().CountDownBeep();
		GameObject.Find("CountDownText").GetComponent<TextMeshProUGUI>().text = "2";
		yield return new WaitForSeconds(1f);
		FindObjectOfType<SoundManager>().CountDownBeep();
		GameObject.Find("CountDownText").GetComponent<TextMeshProUGUI>().text = "1";
		yield return new WaitForSeconds(1f);
		FindObjectOfType<SoundManager>().CountDownGoo();
		if (PlayerPrefs.GetInt("Sprache", 0) == 0)
        {
			GameObject.Find("CountDownText").GetComponent<TextMeshProUGUI>().text = "GO!";
		}
		if (PlayerPrefs.GetInt("Sprache", 0) == 1)
		{
			GameObject.Find("CountDownText").GetComponent<TextMeshProUGUI>().text = "LOS!";
		}
		yield return new WaitForSeconds(1f);
		GameObject.FindWithTag("Sound").GetComponent<SoundManager>().SwapToMinigameAudio();

		GameObject.Find("CountDownText").GetComponent<TextMeshProUGUI>().enabled = false;
		p.canMove = true;
		p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
		p.GetComponent<Rigidbody2D>().isKinematic = false;

		startToSpawn();
	}

    public void beereGefangen()
	{
		score++;
	}

	public void LebenVerloren()
	{
		life--;
		// Every lost life shakes the camera, not just the last one.
		Camera.main.GetComponent<CamerFollow>().StartShake(0.15f, 0.2f);
		if (life <= 0)
		{


			// The game is over, so the pause key no longer opens the quit dialogue.
			gameRunning = false;
			spawnBeeren = false;
			foreach (GameObject g in Beeren)
			{
				if (g != null)
				{
					Destroy(g);
				}
				
			}
			// The list is emptied after destroying its entries so no stale references remain.
			Beeren.Clear();

			p.canMove = false;
			p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
			
			// 25 or more caught berries is passed to the end screen as a pass, with EndMinigame
			// handed over as the callback.
			if (score >= 25)
            {
				FindObjectOfType<MinigameTutorialManager>().OpenGameEndUI("Beerenjagd", score, EndMinigame, true);
			}
            else
            {
				FindObjectOfType<MinigameTutorialManager>().OpenGameEndUI("Beerenjagd", score, EndMinigame, false);
			}
			
		}
	}

	public void startToSpawn()
    {
		gameRunning = true;
		spawnBeeren = true;
		// A loop still waiting from before a pause is stopped, so only one loop spawns.
		if (spawnLoop != null) StopCoroutine(spawnLoop);
		spawnLoop = StartCoroutine(spawn());
	}

	/// <summary>
	/// Maps the score to a fall speed and also sets delayBetweenSpawns. Below 8 gives speed 3 and 2
	/// s, 8–19 gives 4 and 1.5 s, 20–34 gives 5 and 1 s, and 35 or more gives 6 and 0.5 s; for
	/// example, score 12 gives speed 4 and a 1.5 s wait.
	/// </summary>
	public int Schwierigkeit()
    {
		if (score < 8)
        {
			delayBetweenSpawns = 2;
			return 3;
        }

		if (score >= 8 && score < 20)
		{
			delayBetweenSpawns = 1.5f;
			return 4;
		}

		if (score >= 20 && score < 35)
		{
			delayBetweenSpawns = 1;
			return 5;
		}

		delayBetweenSpawns = 0.5f;
		return 6;
    }

	public IEnumerator spawn()
	{
		while (spawnBeeren)
		{
			// x is a random float between the two spawn points; y is this object's height.
			Vector2 spawnPosition = new Vector2(Random.Range(spawnPointLeft.position.x, SpawnPointRight.position.x), transform.position.y);
			GameObject beere = Instantiate(Beere, spawnPosition, Quaternion.identity);
			beere.GetComponent<BeereFürMinigame>().fallSpeed = Schwierigkeit();
			Beeren.Add(beere);
			
			// Schwierigkeit has just set the delay for the current score, so this wait already
			// matches the current tier.
			yield return new WaitForSeconds(delayBetweenSpawns);
		}

	}

    void Update()
    {
		// The basket follows itemHoldPoint every frame.
		Korb.transform.position = itemHoldPoint.position;

		scoreText.text = score.ToString();
		lifeText.text = "x" + life.ToString();

		// gameRunning is cleared when the dialogue opens, so pressing again cannot start a second
		// pause.
		if ((Input.GetKeyDown(KeyCode.Tab) && gameRunning && !DialogueUI.activeInHierarchy) || (Input.GetButtonDown("Controller Menu Button") && gameRunning && !DialogueUI.activeInHierarchy))
        {
			StartCoroutine(StartAbbrechenDialogue());
        }
	}

	public IEnumerator StartAbbrechenDialogue()
    {
		p.canMove = false;
		p.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
		p.GetComponent<Rigidbody2D>().isKinematic = true;

		// Stopping the flag ends the spawn loop after its current wait; resuming replaces it
		// with a new loop.
		gameRunning = false;
		spawnBeeren = false;
		foreach (GameObject b in Beeren)
		{
			// Every berry is frozen, because BeereFürMinigame zeroes its velocity while canMove is
			// false.
			b.GetComponent<BeereFürMinigame>().canMove = false;
		}
		DialogueUI.SetActive(true);
		dialogueName.text = "Fotias";
		dialogueIcon.sprite = FischSprite;
		if (PlayerPrefs.GetInt("Sprache", 0) == 1)
		{
			dialogueText.text = "Möchtest du wirklich schon aufhören? Dein Beerenkorb ist noch nicht gefüllt...";
		}
		if (PlayerPrefs.GetInt("Sprache", 0) == 0)
		{
			dialogueText.text = "Do you really want to stop already? Your berry basket isn't full yet...";
		}

		yield return new WaitForSeconds(0.5f);

		DialogueUI.GetComponent<Animator>().SetTrigger("AnswersIn");
		Cursor.visible = true;

		//Listeners
		ÖffnenButton.onClick.RemoveAllListeners();
		VerlassenButton.onClick.RemoveAllListeners();

		ÖffnenButton.onClick.AddListener(MinigameAbbrechen);
		VerlassenButton.onClick.AddListener(weiterFliegen);
		if (PlayerPrefs.GetInt("Sprache", 0) == 1)
		{
			ÖffnenButton.GetComponentInChildren<TextMeshProUGUI>().text = "Ja, bitte!";
			VerlassenButton.GetComponentInChildren<TextMeshProUGUI>().text = "Nein!";
		}
		if (PlayerPrefs.GetInt("Sprache", 0) == 0)
		{
			ÖffnenButton.GetComponentInChildren<TextMeshProUGUI>().text = "Yes, please!";
			VerlassenButton.GetComponentInChildren<TextMeshProUGUI>().text = "Nope!";
		}
	}

	public void weiterFliegen()
    {
		foreach (GameObject b in Beeren)
        {
			b.GetComponent<BeereFürMinigame>().canMove = true;
        }
		Cursor.visible = false;
		ÖffnenButton.onClick.RemoveAllListeners();
		VerlassenButton.onClick.RemoveAllListeners();
		GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Antwort();
		DialogueUI.SetActive(false);
		// Called by name, so PlayerHasControl must keep this exact name; control returns 0.1 s
		// after the dialogue closes.
		Invoke("PlayerHasControl", 0.1f);
	}

	/// <summary>
	/// Second half of resuming: player movement and physics are restored and spawning restarts.
	/// </summary>
	public void PlayerHasControl()
    {
		p.canMove = true;
		p.GetComponent<Rigidbody2D>().isKinematic = false;
		gameRunning = true;
		startToSpawn();
	}

	public void EndMinigame()
    {
		ÖffnenButton.onClick.RemoveAllListeners();
		VerlassenButton.onClick.RemoveAllListeners();
		Cursor.visible = false;
		// Stops the spawn loop and any other coroutine on this component before the world is
		// restored.
		StopAllCoroutines();
		DialogueUI.SetActive(false);
		GameObject.FindWithTag("Sound").GetComponent<SoundManager>().SwapToDefaultAudio();
		FindObjectOfType<MinigameTutorialManager>().MiniGameEndUI.SetActive(false);
		GameObject.FindWithTag("Player").GetComponent<Player>().ui.DeactiveUIInCutscene.SetActive(true);
		p.transform.position = PosInWorld.position;
		FindObjectOfType<InventoryManager>().EndMinigame();

		// A score of 25 or more, no FullBerryBasket item and quest stage 1 opens the success
		// dialogue, and under 25 at stage 1 opens the failure dialogue; in both cases player
		// control is not restored here. Every other case, including a pass when the basket is
		// already owned, gives control back directly.
		if(score >= 25 && !p.save.Items.Contains("FullBerryBasket") && p.save.BeerenHungerQuestRaupe == 1)
        {
			FindObjectOfType<NPC_RoteBlume>().StartDialogueMitBeerenKorb();
		}
		else if(score < 25 && p.save.BeerenHungerQuestRaupe == 1)
        {
			FindObjectOfType<NPC_RoteBlume>().StartDialogueBeerenkorbNichtGeschafft();
		}
		else
		{
			p.GetComponent<Rigidbody2D>().isKinematic = false;
			p.canMove = true;
		}
		// Deactivating the parent also deactivates this object and stops its coroutines; the next
		// activation runs OnEnable and starts the minigame afresh.
		transform.parent.gameObject.SetActive(false);
	}

	/// <summary>
	/// Quit path from the pause dialogue: no end screen is shown, the berries are destroyed, and
	/// the player goes to playerInWorldPosition rather than PosInWorld.
	/// </summary>
	public void MinigameAbbrechen()
    {
		Cursor.visible = false;
		ÖffnenButton.onClick.RemoveAllListeners();
		VerlassenButton.onClick.RemoveAllListeners();
		GameObject.FindWithTag("Sound").GetComponent<SoundManager>().Antwort();
		DialogueUI.SetActive(false);
		GameObject.FindWithTag("Sound").GetComponent<SoundManager>().SwapToDefaultAudio();
		FindObjectOfType<MinigameTutorialManager>().MiniGameEndUI.SetActive(false);

		foreach (GameObject b in Beeren)
		{
			Destroy(b);
		}
		Beeren.Clear();

		p.ui.DeactiveUIInCutscene.SetActive(true);
		p.transform.position = playerInWorldPosition;
		p.canMove = true;
		p.GetComponent<Rigidbody2D>().isKinematic = false;
		FindObjectOfType<InventoryManager>().EndMinigame();

		// The flower's prompt is hidden, its range flag is cleared and its material is reset to
		// normal.
		roteBlume.InteractionPrompt.gameObject.SetActive(false);
		roteBlume.inRange = false;
		roteBlume.GetComponent<SpriteRenderer>().material = GameObject.Find("MaterialHolder").GetComponent<MaterialHolderObject>().normalMat;


		transform.parent.gameObject.SetActive(false);
	}
}

/*
 * Plays the game's music and sound effects from one component that other scripts call by method
 * name. Background music runs on the single audioSource field. SwapTrack replaces that source's
 * clip, and each SwapTo... wrapper passes it one of the music clip fields. Each one-shot effect
 * instead instantiates a fresh copy of SoundPrefab, fetches its AudioSource, sets pitch, volume
 * and clip, and calls Play, so effects can overlap each other and the music. Some effect methods
 * spawn at a world position given by the caller and others spawn at the origin. All clips, sources
 * and prefabs are assigned in the Inspector, and none is checked for null before use.
 */
using UnityEngine;

/// <summary>
/// Keeps no per-call state: the effect methods only read the clip fields and create new objects, so
/// they can be called in any order, any number of times, by any script that holds a reference to
/// this component.
/// </summary>
public class SoundManager : MonoBehaviour
{
    /// <summary>
    /// Header only adds a label above the following fields in the Inspector and does not change how
    /// they behave.
    /// </summary>
    [Header ("Music")]
    public AudioSource audioSource;

    // Music
    public AudioClip defaultAudio;      // Main Menu
    public AudioClip actionAudio;       // Ambience in den Leveln
    public AudioClip bossAudio;         // In Bossräumen, bzw Arenen
    public AudioClip cozyAudio;         // Göttin...
    public AudioClip minigameAudio;     // Minispiele bzw Uhrenlevel
    /// <summary>
    /// Passed to SwapTrack only by SwapToPirateAmbience.
    /// </summary>
    public AudioClip PirateAudio;       // Music on Pirate Ship
    /// <summary>
    /// A separate AudioSource rather than a clip, so the death music plays independently of
    /// audioSource; Maki_Death stops the music on audioSource before calling Play on this one.
    /// </summary>
    public AudioSource DeathSound;      // Death-Music

    bool isPlayingAudioTrack01;
    public bool isFading;

    /// <summary>
    /// Template for every one-shot effect except the navigation sound. It needs an AudioSource
    /// component, because each effect method calls GetComponent&lt;AudioSource&gt;() on the new
    /// copy and sets properties on the result with no null check. This class keeps no reference to
    /// the copies it creates.
    /// </summary>
    public GameObject SoundPrefab;

    [Header("Events")]
    public AudioClip Quest_DoneSFX;         //Quest erledigt aber noch nicht abgegeben
    public AudioClip Quest_GotSFX;          //Quest bekommen
    public AudioClip Item_FoundSFX;
    public AudioClip DeathSFX;              //Spieler stirbt

    /// <summary>
    /// Played by Maki_MakiCoinCollect with a random pitch, while CoinSFX in Maki_CoinCollect gets a
    /// fixed pitch of 1 and half volume.
    /// </summary>
    public AudioClip MakiCoinSFX;           //Maki Eichel aufsammeln
    public AudioClip CoinSFX;               // Eichel aufsammeln
    public AudioClip UnlockDoorSFX;         // Tür aufmachen
    public AudioClip KeyInLockSFX;          // Schlüssel ins Schloss stecken
    /// <summary>
    /// Played by CountDownBeep.
    /// </summary>
    public AudioClip CountDownStartSFX;     //Wenn Timer startet 
    /// <summary>
    /// Played by CountDownGoo.
    /// </summary>
    public AudioClip CountDownEndSFX;       //Wenn Timer zu Ende geht
    public AudioClip IronDoorOpenSFX;       //Tür mit Kraft aufmachen
    public AudioClip WoodDoorOpenSFX;       //Holztür aufmachen
    /// <summary>
    /// Played by EnterNoMatDoor.
    /// </summary>
    public AudioClip NoMaterialDoorOpenSFX; //Prozedurale Tür aufmachen

    [Header("Makis Sounds")]
    public AudioClip Maki_AttackSFX;                //Geräusch des Schwungs beim attackieren;
    /// <summary>
    /// Played together with Maki_AttackSFX by Maki_Attack, each on its own instance with its own
    /// pitch.
    /// </summary>
    public AudioClip Maki_AttackVoiceSFX;           //Maki sagt Schrei-Geräusch beim attackieren;
    public AudioClip Maki_JumpSFX;                  //Springen Geräusch
    public AudioClip Maki_HurtSFX;                  //Geräusch wenn das Maki schaden nimmt


    public AudioClip Maki_JumpIntoWaterSFX;         //Springen Geräusch in Wasser



    public AudioClip Maki_WoodStepSFX;          // Schritt auf Holz
    public AudioClip Maki_StoneStepSFX;         // Schritt auf Stein
    public AudioClip Maki_LadderStepSFX;        // Schritt auf Leiter
    /// <summary>
    /// Played by KetteSchwung with a random pitch.
    /// </summary>
    public AudioClip Kette_SchwungSFX;          //Sound des Kettenhandwerkzeugs im schwung
    public AudioClip Maki_RollSFX;              //Trockenes Schlürfen auf gras
    public AudioClip Maki_SlurpTrankSFX;        //Trank wird geschlürft
    public AudioClip WaterDashSFX;              //Waterdash

    [Header("Bomb Sounds")]
    public AudioClip BombTickSound;
    public AudioClip BombExplodeSound;

    [Header("Environment Sounds")]
    public AudioClip Dungeon1_Küche_KesselHitSFX;       //Wenn Maki da Rein junpt
    public AudioClip Holzfass_ZerbichtSFX;              //Fass geht kaputt
    public AudioClip Vase_ZerbrichtSFX;                 //Vase wird zerbrochen
    public AudioClip Dart_PfeilTrifftScheibeSFX;        //Pfeil im ziel innerhalb des spiels
    public AudioClip Dart_PfeilWerfenSFX;               //Pfeil wird irgendwohin geworfen
    public AudioClip Dart_RichtungAkzeptieren1SFX;      //Akzeptieren einer Eingabe
    public AudioClip Dart_RichtungAkzeptieren2SFX;      //2.Akzeptieren einer Eingabe
    public AudioClip Tagebuch_BlätternSFX;              //blättern im Tagebuch
    public AudioClip Dialog_TextTypeSFX;                //Zeigt die Buchstaben im Dialog an
    /// <summary>
    /// Read by both EnterMetallDoor and Metalltür_Öfnnen, which play it with the same settings.
    /// </summary>
    public AudioClip MetallTür_ÖfnnenSFX;               //Tür aufmachen Sound
    public AudioClip StoneBreakSFX;                     //Stein geht kaputt
    public AudioClip Aufzug_DingSFX;                    //Aufzug ankommen Ding
    public AudioClip Spawn_SFX;                         //Maki kommt geglitzert rein
    public AudioClip Trampolin_SFX;                     //Trampolin benutzt
    public AudioClip Shop_BuyItemSFX;                   //Shop Ding wird ausgerufen sobald man was kauft
    public AudioClip Billiard_AnstoßenSFX;              //SFX des zustoßen beim Spiel Billiard
    public AudioClip Billiard_KugelTreffenSFX;          //SFX des treffens der Kugel bei Billiard
    public AudioClip AngelKöderLandetImWasserSFX;       //Der Köder vom Angelspiel klatscht ins Wasser
    public AudioClip AngelKurbelnSFX;                   // Einkurbeln des Angels
    public AudioClip AchtungSFX;                        //Wenn die Animation der Bossraumeingangstür abgespielt wird
    public AudioClip ChestOpenSFX;                      //Wenn eine Schatztruhe geöffnet wird
    public AudioClip BlattAufwirbelSFX;                 //Wenn sich die Pflanze ausbreitet
    public AudioClip CanonShootSFX;                //Wenn Schießt
    /// <summary>
    /// An effect clip despite lacking the SFX suffix; Canon_BallHitsRock plays it.
    /// </summary>
    public AudioClip CanonBallHitsRock;                 //Wenn Trifft
    /// <summary>
    /// Played by Beere_Platzt.
    /// </summary>
    public AudioClip BeerenSplashSFX;
    public AudioClip SteinTafelDrehenSFX;               //Wenn Tafel sich ins Licht dreht

    [Header("Enemy Sounds")]
    public AudioClip Fleisch_ImpactSFX;         // Geräusch von Fleisch Gegner wenn Schwung trifft
    public AudioClip Knochen_ImpactSFX;         //Knochen wenn Schwung trifft
    public AudioClip Bat_DieSFX;                // BatSFX
    public AudioClip Bat_HitSFX;                // BatSFX
    public AudioClip Skelett_DieSFX;             // Skelett stirbt
    public AudioClip MiniBoss_ScreamSFX;           // Wenn Angeschlagen schreit das Wesen auf
    public AudioClip MiniBoss_DieSFX;            // Wenn Endgültig kaputt geht
    public AudioClip SkelettKnife_AttackSFX;     // beim werfen des messers
    public AudioClip MiniBoss_LuftHolenSFX;     // Vor Feuerspeien atmet er tief ein
    public AudioClip MiniBoss_FeuerSpeienSFX;     // Beim Feuer speien des Miniboss
    public AudioClip Nekranios_HurtSFX;
    public AudioClip Nekranios_ScreamSFX; 
    public AudioClip Feuerball_SpawnSFX;
    public AudioClip Nekranios_ExplosionSFX;
    public AudioClip SeesternMiniboss_Scream; 
    public AudioClip ChewSFX; 
    

    [Header("UI Sounds")]
    public AudioClip RichtigeAntwortSFX;
    public AudioClip FalscheAntwortSFX;
    public AudioClip AntwortSFX;                // Normale Basicsouns für inputs im Spiel
    /// <summary>
    /// A whole GameObject, not a clip: NavigateButtonsSound instantiates it as it is, so any sound
    /// comes from that object's own components and not from settings made in this class.
    /// </summary>
    public GameObject NavigateBtnSfx;           // EventTrigger für die Navigation (DIE NAVIGATION IN DIE OPTIONEN)
    public AudioClip OpenMenuSFX;               //Wenn das Menu an geht, Inventar vom Spieler etc
    public AudioClip CloseMenuSFX;              // Wenn das Menu zu geht
    public AudioClip ErrorSFX;                  //Error
    public AudioClip OctoAttackScreamSFX;       // OctoAttackSchrei
    public AudioClip SteinGolemBossAttackScreamSFX; // Steingolem AttackSchrei

    /// <summary>
    /// Stops only the music on audioSource. DeathSound and the instances spawned from SoundPrefab
    /// are not touched, so effects already playing run to their end.
    /// </summary>
    public void StopAllAudioSources()
    {
        audioSource.Stop();
    }


    /// <summary>
    /// Changes the music only when the requested clip differs from the current one, so repeated
    /// calls with the same clip neither restart nor interrupt the track. Passing null stops the
    /// music; Maki_Death relies on this.
    /// </summary>
    public void SwapTrack(AudioClip newClip)
    {
        // Stop runs before the comparison below, so a null request also stops playback when
        // audioSource already has no clip.
        if(newClip == null)
        {
            audioSource.Stop();
        }

        // Example: while bossAudio is on the source, a second SwapToBossAmbience call fails this
        // test and does nothing, and SwapToActionAmbience passes it and puts actionAudio on the
        // source.
        if (audioSource.clip != newClip)
        {
            audioSource.clip = newClip;
            // Play is called only when the source is not already playing, so it is never started a
            // second time from here.
            if (audioSource.isPlaying != true){
                audioSource.Play();
            }

        }
    }

    /// <summary>
    /// Each SwapTo... method takes no argument and passes one fixed music field to SwapTrack. It
    /// can therefore be bound where no clip can be supplied, and it has the same no-change
    /// behaviour when that clip is already on audioSource.
    /// </summary>
    public void SwapToActionAmbience(){
        SwapTrack(actionAudio);
    }

    public void SwapToPirateAmbience()
    {
        SwapTrack(PirateAudio);
    }

    public void SwapToBossAmbience(){
        SwapTrack(bossAudio);
    }

    public void SwapToDefaultAudio(){
        SwapTrack(defaultAudio);
    }

    public void SwapToMinigameAudio(){
        SwapTrack(minigameAudio);
    }
    
    /// <summary>
    /// Passes the cozyAudio field.
    /// </summary>
    public void SwapToCosyAudio(){
        SwapTrack(cozyAudio);
    }

    /// <summary>
    /// Spawns two separate sound objects at the same position, one for the swing and one for the
    /// voice. Each draws its own pitch, so for example the swing may play at 0.93 while the voice
    /// plays at 1.07.
    /// </summary>
    public void Maki_Attack(Vector3 pos) 
    {
        GameObject smo1 = Instantiate(SoundPrefab, pos, Quaternion.identity);
        // UnityEngine.Random.Range with float bounds returns a value from 0.9 to 1.1, both
        // inclusive, so each play is up to 10% slower and lower or faster and higher than the
        // clip.
        smo1.GetComponent<AudioSource>().pitch = Random.Range(0.9f, 1.1f);
        smo1.GetComponent<AudioSource>().clip = Maki_AttackSFX;
        smo1.GetComponent<AudioSource>().Play();


        // A second instance is needed because one AudioSource can hold only one clip; sharing the
        // first would replace the swing clip.
        GameObject smo2 = Instantiate(SoundPrefab, pos, Quaternion.identity);
        smo2.GetComponent<AudioSource>().pitch = Random.Range(0.9f, 1.1f);
        smo2.GetComponent<AudioSource>().clip = Maki_AttackVoiceSFX;
        smo2.GetComponent<AudioSource>().Play();

    }

    /// <summary>
    /// Same pattern as the other positioned effects: spawn at pos, randomise pitch, assign the
    /// clip, then play.
    /// </summary>
    public void Maki_Jump(Vector3 pos)
    {
        GameObject smo1 = Instantiate(SoundPrefab, pos, Quaternion.identity);
        smo1.GetComponent<AudioSource>().pitch = Random.Range(0.9f, 1.1f);
        smo1.GetComponent<AudioSource>().clip = Maki_JumpSFX;
        smo1.GetComponent<AudioSource>().Play();
    }

    public void Maki_JumpIntoWater(Vector3 pos)
    {
        GameObject smo1 = Instantiate(SoundPrefab, pos, Quaternion.identity);
        smo1.GetComponent<AudioSource>().pitch = Random.Range(0.9f, 1.1f);
        smo1.GetComponent<AudioSource>().clip = Maki_JumpIntoWaterSFX;
        smo1.GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// Unlike most positioned effects, this uses a fixed pitch of 1 and volume 0.5. Setting pitch
    /// explicitly overrides whatever pitch the prefab's AudioSource holds.
    /// </summary>
    public void Maki_CoinCollect(Vector3 pos)
    {
        GameObject smo1 = Instantiate(SoundPrefab, pos, Quaternion.identity);
        smo1.GetComponent<AudioSource>().volume = 0.5f;
        smo1.GetComponent<AudioSource>().pitch = 1f;
        smo1.GetComponent<AudioSource>().clip = CoinSFX;
        smo1.GetComponent<AudioSource>().Play();
    }

    public void Maki_MakiCoinCollect(Vector3 pos)
    {
        GameObject smo1 = Instantiate(SoundPrefab, pos, Quaternion.identity);
        smo1.GetComponent<AudioSource>().pitch = Random.Range(0.9f, 1.1f);
        smo1.GetComponent<AudioSource>().clip = MakiCoinSFX;
        smo1.GetComponent<AudioSource>().Play();
    }

    public void Maki_Hurt(Vector3 pos)
    {
        GameObject smo1 = Instantiate(SoundPrefab, pos, Quaternion.identity);
        smo1.GetComponent<AudioSource>().pitch = Random.Range(0.9f, 1.1f);
        smo1.GetComponent<AudioSource>().clip = Maki_HurtSFX;
        smo1.GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// Ends the level music and starts the death music on its own source. No position is used and
    /// no instance of SoundPrefab is created.
    /// </summary>
    public void Maki_Death() 
    {
        // Goes through SwapTrack's null path, which stops audioSource before the death music
        // begins.
        SwapTrack(null);

        // DeathSound must be assigned in the Inspector, since Play is called on it directly.
        DeathSound.Play();
    }

    public void Maki_WoodStep(Vector3 pos)
    {
        GameObject smo1 = Instantiate(SoundPrefab, pos, Quaternion.identity);
        smo1.GetComponent<AudioSource>().pitch = Random.Range(0.9f, 1.1f);
        smo1.GetComponent<AudioSource>().clip = Maki_WoodStepSFX;
        smo1.GetComponent<AudioSource>().Play();
    }

    public void Maki_StoneStep(Vector3 pos)
    {
        GameObject smo1 = Instantiate(SoundPrefab, pos, Quaternion.identity);
        smo1.GetComponent<AudioSource>().pitch = Random.Range(0.9f, 1.1f);
        smo1.GetComponent<AudioSource>().clip = Maki_StoneStepSFX;
        smo1.GetComponent<AudioSource>().Play();
    }

    public void Maki_LadderStep(Vector3 pos)
    {
        GameObject smo1 = Instantiate(SoundPrefab, pos, Quaternion.identity);
        smo1.GetComponent<AudioSource>().pitch = Random.Range(0.9f, 1.1f);
        smo1.GetComponent<AudioSource>().clip = Maki_LadderStepSFX;
        smo1.GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// The volume is set after the clip, which is harmless because every property is in place
    /// before Play; Play must stay the last call so the settings apply from the first sample.
    /// </summary>
    public void Maki_Roll(Vector3 pos)
    {
        GameObject smo1 = Instantiate(SoundPrefab, pos, Quaternion.identity);
        smo1.GetComponent<AudioSource>().pitch = Random.Range(0.9f, 1.1f);
        smo1.GetComponent<AudioSource>().clip = Maki_RollSFX;
        smo1.GetComponent<AudioSource>().volume = 0.5f;
        smo1.GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// Takes no position and spawns at the world origin, with random pitch and half volume like
    /// Maki_Roll.
    /// </summary>
    public void Maki_SlurpTrank()
    {
        GameObject smo1 = Instantiate(SoundPrefab, new Vector3(0, 0, 0), Quaternion.identity);
        smo1.GetComponent<AudioSource>().pitch = Random.Range(0.9f, 1.1f);
        smo1.GetComponent<AudioSource>().clip = Maki_SlurpTrankSFX;
        smo1.GetComponent<AudioSource>().volume = 0.5f;
        smo1.GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// Same settings as Maki_SlurpTrank: origin, random pitch from 0.9 to 1.1, volume 0.5.
    /// </summary>
    public void Maki_WaterDash()
    {
        GameObject smo1 = Instantiate(SoundPrefab, new Vector3(0, 0, 0), Quaternion.identity);
        smo1.GetComponent<AudioSource>().pitch = Random.Range(0.9f, 1.1f);
        smo1.GetComponent<AudioSource>().clip = WaterDashSFX;
        smo1.GetComponent<AudioSource>().volume = 0.5f;
        smo1.GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// The Vector2 converts implicitly to a Vector3 with z = 0, so the sound spawns at the world
    /// origin. Pitch is reset to exactly 1 with no variation.
    /// </summary>
    public void Quest_Get()
    {
        GameObject smo1 = Instantiate(SoundPrefab, new Vector2(0, 0), Quaternion.identity);
        smo1.GetComponent<AudioSource>().pitch = 1f;
        smo1.GetComponent<AudioSource>().clip = Quest_GotSFX;
        smo1.GetComponent<AudioSource>().Play();
    }

    public void Quest_Done()
    {
        GameObject smo1 = Instantiate(SoundPrefab, new Vector2(0, 0), Quaternion.identity);
        smo1.GetComponent<AudioSource>().pitch = 1f;
        smo1.GetComponent<AudioSource>().clip = Quest_DoneSFX;
        smo1.GetComponent<AudioSource>().Play();
    }

    public void Item_Found()
    {
        GameObject smo1 = Instantiate(SoundPrefab, new Vector2(0, 0), Quaternion.identity);
        smo1.GetComponent<AudioSource>().pitch = 1f;
        smo1.GetComponent<AudioSource>().clip = Item_FoundSFX;
        smo1.GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// Plays CountDownStartSFX at fixed pitch from the origin.
    /// </summary>
    public void CountDownBeep()
    {
        GameObject smo = Instantiate(SoundPrefab, new Vector2(0, 0), Quaternion.identity);
        smo.GetComponent<AudioSource>().pitch = 1f;
        smo.GetComponent<AudioSource>().clip = CountDownStartSFX;
        smo.GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// Plays CountDownEndSFX at fixed pitch from the origin.
    /// </summary>
    public void CountDownGoo()
    {
        GameObject sm1 = Instantiate(SoundPrefab, new Vector2(0, 0), Quaternion.identity);
        sm1.GetComponent<AudioSource>().pitch = 1f;
        sm1.GetComponent<AudioSource>().clip = CountDownEndSFX;
        sm1.GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// Plays UnlockDoorSFX; the key-insertion clip is played separately by KeyInLock.
    /// </summary>
    public void OpenLock()
    {
        GameObject smo2 = Instantiate(SoundPrefab, new Vector2(0, 0), Quaternion.identity);
        smo2.GetComponent<AudioSource>().pitch = 1f;
        smo2.GetComponent<AudioSource>().clip = UnlockDoorSFX;
        smo2.GetComponent<AudioSource>().Play();
    }

    public void KeyInLock()
    {
        GameObject smo3 = Instantiate(SoundPrefab, new Vector2(0, 0), Quaternion.identity);
        smo3.GetComponent<AudioSource>().pitch = 1f;
        smo3.GetComponent<AudioSource>().clip = KeyInLockSFX;
        smo3.GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// Plays the same clip with the same settings as Metalltür_Öfnnen.
    /// </summary>
    public void EnterMetallDoor()
    {
        GameObject smo1 = Instantiate(SoundPrefab, new Vector2(0, 0), Quaternion.identity);
        smo1.GetComponent<AudioSource>().pitch = 1f;
        smo1.GetComponent<AudioSource>().clip = MetallTür_ÖfnnenSFX;
        smo1.GetComponent<AudioSource>().Play();
    }

    public void EnterWoodenDoor()
    {
        GameObject smo1 = Instantiate(SoundPrefab, new Vector2(0, 0), Quaternion.identity);
        smo1.GetComponent<AudioSource>().pitch = 1f;
        smo1.GetComponent<AudioSource>().clip = WoodDoorOpenSFX;
        smo1.GetComponent<AudioSource>().Play();
    }

    public void EnterNoMatDoor()
    {
        GameObject smo1 = Instantiate(SoundPrefab, new Vector2(0, 0), Quaternion.identity);
        smo1.GetComponent<AudioSource>().pitch = 1f;
        smo1.GetComponent<AudioSource>().clip = NoMaterialDoorOpenSFX;
        smo1.GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// Sets no pitch or volume, so both come from the prefab's AudioSource as configured.
    /// </summary>
    public void Bomb_TickSound(Vector3 pos)
    {
        GameObject smo3 = Instantiate(SoundPrefab, pos, Quaternion.identity);
        smo3.GetComponent<AudioSource>().clip = BombTickSound;
        smo3.GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// Spawns at pos and sets no pitch, so the prefab's pitch is used.
    /// </summary>
    public void Bomb_ExplodeSound(Vector3 pos) 
    {
        GameObject smo3 = Instantiate(SoundPrefab, pos, Quaternion.identity);
        smo3.GetComponent<AudioSource>().clip = BombExplodeSound;
        smo3.GetComponent<AudioSource>().volume = 1.3f;
        smo3.GetComponent<AudioSource>().Play();
    }

    public void Dungeon1_Küche_KesselHit(Vector3 pos)
    {
        GameObject smo1 = Instantiate(SoundPrefab, pos, Quaternion.identity);
        smo1.GetComponent<AudioSource>().pitch = Random.Range(0.9f, 1.1f);
        smo1.GetComponent<AudioSource>().clip = Dungeon1_Küche_KesselHitSFX;
        smo1.GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// A fixed pitch of 0.8 plays the clip lower and 1 / 0.8 = 1.25 times as long on every call,
    /// with no random variation.
    /// </summary>
    public void Vase_Zerbricht(Vector3 pos)
    {
        GameObject smo1 = Instantiate(SoundPrefab, pos, Quaternion.identity);
        smo1.GetComponent<AudioSource>().pitch = 0.8f;
        smo1.GetComponent<AudioSource>().clip = Vase_ZerbrichtSFX;
        smo1.GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// Fixed pitch of 1, unlike the random pitch of most positioned effects.
    /// </summary>
    public void Holzfass_Zerbricht(Vector3 pos)
    {
        GameObject smo1 = Instantiate(SoundPrefab, pos, Quaternion.identity);
        smo1.GetComponent<AudioSource>().pitch = 1f;
        smo1.GetComponent<AudioSource>().clip = Holzfass_ZerbichtSFX;
        smo1.GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// Spawns at the origin at fixed pitch.
    /// </summary>
    public void Tagebuch_Blättern()
    {
        GameObject smo1 = Instantiate(SoundPrefab, new Vector2(0, 0), Quaternion.identity);
        smo1.GetComponent<AudioSource>().pitch = 1f;
        smo1.GetComponent<AudioSource>().clip = Tagebuch_BlätternSFX;
        smo1.GetComponent<AudioSource>().Play();
    }

    public void Metalltür_Öfnnen()
    {
        GameObject smo1 = Instantiate(SoundPrefab, new Vector2(0, 0), Quaternion.identity);
        smo1.GetComponent<AudioSource>().pitch = 1f;
        smo1.GetComponent<AudioSource>().clip = MetallTür_ÖfnnenSFX;
        smo1.GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// The four Dart methods share one pattern: origin, pitch 1, one clip each.
    /// </summary>
    public void Dart_PfeilTrifftScheibe()
    {
        GameObject smo1 = Instantiate(SoundPrefab, new Vector2(0, 0), Quaternion.identity);
        smo1.GetComponent<AudioSource>().pitch = 1f;
        smo1.GetComponent<AudioSource>().clip = Dart_PfeilTrifftScheibeSFX;
        smo1.GetComponent<AudioSource>().Play();
    }

    public void Dart_PfeilWerfen()
    {
        GameObject smo1 = Instantiate(SoundPrefab, new Vector2(0, 0), Quaternion.identity);
        smo1.GetComponent<AudioSource>().pitch = 1f;
        smo1.GetComponent<AudioSource>().clip = Dart_PfeilWerfenSFX;
        smo1.GetComponent<AudioSource>().Play();
    }

    public void Dart_RichtungAkzeptieren1()
    {
        GameObject smo1 = Instantiate(SoundPrefab, new Vector2(0, 0), Quaternion.identity);
        smo1.GetComponent<AudioSource>().pitch = 1f;
        smo1.GetComponent<AudioSource>().clip = Dart_RichtungAkzeptieren1SFX;
        smo1.GetComponent<AudioSource>().Play();
    }

    public void Dart_RichtungAkzeptieren2()
    {
        GameObject smo1 = Instantiate(SoundPrefab, new Vector2(0, 0), Quaternion.identity);
        smo1.GetComponent<AudioSource>().pitch = 1f;
        smo1.GetComponent<AudioSource>().clip = Dart_RichtungAkzeptieren2SFX;
        smo1.GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// The caller sets the pitch, which is used unchanged; for example 1.2 plays 20% faster and
    /// higher and 0.8 slower and lower. Volume is fixed at 0.2, well below the other effects.
    /// </summary>
    public void Dialog_Tippen(float pitch)
    {
        GameObject DialogSound = Instantiate(SoundPrefab, new Vector2(0, 0), Quaternion.identity);
        DialogSound.GetComponent<AudioSource>().pitch = pitch;
        DialogSound.GetComponent<AudioSource>().volume = 0.2f;
        DialogSound.GetComponent<AudioSource>().clip = Dialog_TextTypeSFX;
        DialogSound.GetComponent<AudioSource>().Play();
    }

    public void KetteSchwung(Vector3 pos)
    {
        GameObject smo1 = Instantiate(SoundPrefab, new Vector2(0, 0), Quaternion.identity);
        smo1.GetComponent<AudioSource>().pitch = Random.Range(0.9f, 1.1f);
        smo1.GetComponent<AudioSource>().clip = Kette_SchwungSFX;
        smo1.GetComponent<AudioSource>().Play();
    }

    public void StoneBreak(Vector3 pos)
    {
        GameObject smo1 = Instantiate(SoundPrefab, new Vector2(0, 0), Quaternion.identity);
        smo1.GetComponent<AudioSource>().pitch = Random.Range(0.9f, 1.1f);
        smo1.GetComponent<AudioSource>().clip = StoneBreakSFX;
        smo1.GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// Sets neither pitch nor volume, so both come from the prefab.
    /// </summary>
    public void Aufzug_Ding()
    {
        GameObject smo1 = Instantiate(SoundPrefab, new Vector2(0, 0), Quaternion.identity);
        smo1.GetComponent<AudioSource>().clip = Aufzug_DingSFX;
        smo1.GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// Like Aufzug_Ding, leaves pitch and volume at the prefab's values.
    /// </summary>
    public void Spawn()
    {
        GameObject smo1 = Instantiate(SoundPrefab, new Vector2(0, 0), Quaternion.identity);
        smo1.GetComponent<AudioSource>().clip = Spawn_SFX;
        smo1.GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// Combines a random pitch with a reduced volume of 0.7.
    /// </summary>
    public void Trampolin(Vector3 pos)
    {
        GameObject smo1 = Instantiate(SoundPrefab, pos, Quaternion.identity);
        smo1.GetComponent<AudioSource>().pitch = Random.Range(0.9f, 1.1f);
        smo1.GetComponent<AudioSource>().clip = Trampolin_SFX;
        smo1.GetComponent<AudioSource>().volume = 0.7f;
        smo1.GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// Fixed pitch of 1 and volume 0.7, spawned at the origin.
    /// </summary>
    public void Shop_Buy()
    {
        GameObject smo1 = Instantiate(SoundPrefab, new Vector2(0, 0), Quaternion.identity);
        smo1.GetComponent<AudioSource>().pitch = 1f;
        smo1.GetComponent<AudioSource>().clip = Shop_BuyItemSFX;
        smo1.GetComponent<AudioSource>().volume = 0.7f;
        smo1.GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// Billiard_Anstoßen and Billiard_KugelTreffen differ only in the clip they assign.
    /// </summary>
    public void Billiard_Anstoßen()
    {
        GameObject smo1 = Instantiate(SoundPrefab, new Vector2(0, 0), Quaternion.identity);
        smo1.GetComponent<AudioSource>().pitch = 1f;
        smo1.GetComponent<AudioSource>().clip = Billiard_AnstoßenSFX;
        smo1.GetComponent<AudioSource>().Play();
    }

    public void Billiard_KugelTreffen()
    {
        GameObject smo1 = Instantiate(SoundPrefab, new Vector2(0, 0), Quaternion.identity);
        smo1.GetComponent<AudioSource>().pitch = 1f;
        smo1.GetComponent<AudioSource>().clip = Billiard_KugelTreffenSFX;
        smo1.GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// Angel_Kurbeln and Angel_LandetImWasser share the origin-and-pitch-1 pattern.
    /// </summary>
    public void Angel_Kurbeln()
    {
        GameObject smo1 = Instantiate(SoundPrefab, new Vector2(0, 0), Quaternion.identity);
        smo1.GetComponent<AudioSource>().pitch = 1f;
        smo1.GetComponent<AudioSource>().clip = AngelKurbelnSFX;
        smo1.GetComponent<AudioSource>().Play();
    }

    public void Angel_LandetImWasser()
    {
        GameObject smo1 = Instantiate(SoundPrefab, new Vector2(0, 0), Quaternion.identity);
        smo1.GetComponent<AudioSource>().pitch = 1f;
        smo1.GetComponent<AudioSource>().clip = AngelKöderLandetImWasserSFX;
        smo1.GetComponent<AudioSource>().Play();
    }

    public void AchtungSound()
    {
        GameObject smo1 = Instantiate(SoundPrefab, new Vector2(0, 0), Quaternion.identity);
        smo1.GetComponent<AudioSource>().pitch = 1f;
        smo1.GetComponent<AudioSource>().clip = AchtungSFX;
        smo1.GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// Plays ChestOpenSFX at fixed pitch from the origin.
    /// </summary>
    public void OpenChestSound()
    {
        GameObject smo1 = Instantiate(SoundPrefab, new Vector2(0, 0), Quaternion.identity);
        smo1.GetComponent<AudioSource>().pitch = 1f;
        smo1.GetComponent<AudioSource>().clip = ChestOpenSFX;
        smo1.GetComponent<AudioSource>().Play();
    }

    public void BlattAufwirbelSound()
    {
        GameObject smo1 = Instantiate(SoundPrefab, new Vector2(0, 0), Quaternion.identity);
        smo1.GetComponent<AudioSource>().pitch = 1f;
        smo1.GetComponent<AudioSource>().clip = BlattAufwirbelSFX;
        smo1.GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// Canon_ShootSound and Canon_BallHitsRock take no position, so both spawn at the origin
    /// whatever the cannon's location.
    /// </summary>
    public void Canon_ShootSound()
    {
        GameObject smo1 = Instantiate(SoundPrefab, new Vector2(0, 0), Quaternion.identity);
        smo1.GetComponent<AudioSource>().pitch = 1f;
        smo1.GetComponent<AudioSource>().clip = CanonShootSFX;
        smo1.GetComponent<AudioSource>().Play();
    }

    public void Canon_BallHitsRock()
    {
        GameObject smo1 = Instantiate(SoundPrefab, new Vector2(0, 0), Quaternion.identity);
        smo1.GetComponent<AudioSource>().pitch = 1f;
        smo1.GetComponent<AudioSource>().clip = CanonBallHitsRock;
        smo1.GetComponent<AudioSource>().Play();
    }

    public void SteinTafelDrehen()
    {
        GameObject smo1 = Instantiate(SoundPrefab, new Vector2(0, 0), Quaternion.identity);
        smo1.GetComponent<AudioSource>().pitch = 1f;
        smo1.GetComponent<AudioSource>().clip = SteinTafelDrehenSFX;
        smo1.GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// Plays BeerenSplashSFX at fixed pitch from the origin.
    /// </summary>
    public void Beere_Platzt()
    {
        GameObject smo1 = Instantiate(SoundPrefab, new Vector2(0, 0), Quaternion.identity);
        smo1.GetComponent<AudioSource>().pitch = 1f;
        smo1.GetComponent<AudioSource>().clip = BeerenSplashSFX;
        smo1.GetComponent<AudioSource>().Play();
    }
    /// <summary>
    /// Sets no pitch, so any pitch stored on the prefab applies, unlike the methods that reset it
    /// to 1.
    /// </summary>
    public void Richtige_Antwort()
    {
        GameObject smo2 = Instantiate(SoundPrefab, new Vector2(0, 0), Quaternion.identity);
        smo2.GetComponent<AudioSource>().clip = RichtigeAntwortSFX;
        smo2.GetComponent<AudioSource>().Play();
    }

    public void Falsche_Antwort()
    {
        GameObject smo2 = Instantiate(SoundPrefab, new Vector2(0, 0), Quaternion.identity);
        smo2.GetComponent<AudioSource>().clip = FalscheAntwortSFX;
        smo2.GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// Like the two answer methods it leaves pitch untouched, but lowers volume to 0.7.
    /// </summary>
    public void Antwort()
    {
        GameObject smo2 = Instantiate(SoundPrefab, new Vector2(0, 0), Quaternion.identity);
        smo2.GetComponent<AudioSource>().clip = AntwortSFX;
        smo2.GetComponent<AudioSource>().volume = 0.7f;
        smo2.GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// The only effect method that skips SoundPrefab and sets nothing on the spawned object; what
    /// it plays depends entirely on how NavigateBtnSfx is built.
    /// </summary>
    public void NavigateButtonsSound()
    {
        Instantiate(NavigateBtnSfx, new Vector2(0, 0), Quaternion.identity);
    }

    /// <summary>
    /// OpenMenu, CloseMenu and Error all play at volume 0.5 with the prefab's pitch.
    /// </summary>
    public void OpenMenu()
    {
        GameObject odn = Instantiate(SoundPrefab, new Vector2(0, 0), Quaternion.identity);
        odn.GetComponent<AudioSource>().clip = OpenMenuSFX;
        odn.GetComponent<AudioSource>().volume = 0.5f;
        odn.GetComponent<AudioSource>().Play();
    }

    public void CloseMenu()
    {
        GameObject sdn = Instantiate(SoundPrefab, new Vector2(0, 0), Quaternion.identity);
        sdn.GetComponent<AudioSource>().clip = CloseMenuSFX;
        sdn.GetComponent<AudioSource>().volume = 0.5f;
        sdn.GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// Plays ErrorSFX at half volume from the origin.
    /// </summary>
    public void Error()
    {
        GameObject er = Instantiate(SoundPrefab, new Vector2(0, 0), Quaternion.identity);
        er.GetComponent<AudioSource>().clip = ErrorSFX;
        er.GetComponent<AudioSource>().volume = 0.5f;
        er.GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// Spawns at the hit position with a random pitch so that repeated hits vary.
    /// </summary>
    public void Fleisch_Impact(Vector3 pos)
    {
        GameObject smo1 = Instantiate(SoundPrefab, pos, Quaternion.identity);
        smo1.GetComponent<AudioSource>().pitch = Random.Range(0.9f, 1.1f);
        smo1.GetComponent<AudioSource>().clip = Fleisch_ImpactSFX;
        smo1.GetComponent<AudioSource>().Play();
    }

    public void Knochen_Impact(Vector3 pos)
    {
        GameObject smo1 = Instantiate(SoundPrefab, pos, Quaternion.identity);
        smo1.GetComponent<AudioSource>().pitch = Random.Range(0.9f, 1.1f);
        smo1.GetComponent<AudioSource>().clip = Knochen_ImpactSFX;
        smo1.GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// The only enemy sound here with reduced volume (0.5); Bat_Hit keeps the prefab volume.
    /// </summary>
    public void Bat_Die(Vector3 pos)
    {
        GameObject smo1 = Instantiate(SoundPrefab, pos, Quaternion.identity);
        smo1.GetComponent<AudioSource>().pitch = Random.Range(0.9f, 1.1f);
        smo1.GetComponent<AudioSource>().clip = Bat_DieSFX;
        smo1.GetComponent<AudioSource>().volume = 0.5f;
        smo1.GetComponent<AudioSource>().Play();
    }

    public void Bat_Hit(Vector3 pos)
    {
        GameObject smo1 = Instantiate(SoundPrefab, pos, Quaternion.identity);
        smo1.GetComponent<AudioSource>().pitch = Random.Range(0.9f, 1.1f);
        smo1.GetComponent<AudioSource>().clip = Bat_HitSFX;
        smo1.GetComponent<AudioSource>().Play();
    }

    public void Skelett_Die(Vector3 pos)
    {
        GameObject smo1 = Instantiate(SoundPrefab, pos, Quaternion.identity);
        smo1.GetComponent<AudioSource>().pitch = Random.Range(0.9f, 1.1f);
        smo1.GetComponent<AudioSource>().clip = Skelett_DieSFX;
        smo1.GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// Uses the caller's position but a fixed pitch of 1. The four MiniBoss methods and
    /// SkelettKnife_Attack share this pattern.
    /// </summary>
    public void MiniBoss_Scream(Vector3 pos)
    {
        GameObject smo1 = Instantiate(SoundPrefab, pos, Quaternion.identity);
        smo1.GetComponent<AudioSource>().pitch = 1f;
        smo1.GetComponent<AudioSource>().clip = MiniBoss_ScreamSFX;
        smo1.GetComponent<AudioSource>().Play();
    }

    public void MiniBoss_Die(Vector3 pos)
    {
        GameObject smo1 = Instantiate(SoundPrefab, pos, Quaternion.identity);
        smo1.GetComponent<AudioSource>().pitch = 1f;
        smo1.GetComponent<AudioSource>().clip = MiniBoss_DieSFX;
        smo1.GetComponent<AudioSource>().Play();
    }

    public void SkelettKnife_Attack(Vector3 pos)
    {
        GameObject smo1 = Instantiate(SoundPrefab, pos, Quaternion.identity);
        smo1.GetComponent<AudioSource>().pitch = 1f;
        smo1.GetComponent<AudioSource>().clip = SkelettKnife_AttackSFX;
        smo1.GetComponent<AudioSource>().Play();
    }

    public void MiniBoss_LuftHolen(Vector3 pos)
    {
        GameObject smo1 = Instantiate(SoundPrefab, pos, Quaternion.identity);
        smo1.GetComponent<AudioSource>().pitch = 1f;
        smo1.GetComponent<AudioSource>().clip = MiniBoss_LuftHolenSFX;
        smo1.GetComponent<AudioSource>().Play();
    }

    public void MiniBoss_FeuerSpeien(Vector3 pos)
    {
        GameObject smo1 = Instantiate(SoundPrefab, pos, Quaternion.identity);
        smo1.GetComponent<AudioSource>().pitch = 1f;
        smo1.GetComponent<AudioSource>().clip = MiniBoss_FeuerSpeienSFX;
        smo1.GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// The integer 1 converts implicitly to the float pitch 1.0. Like the other Nekranios methods,
    /// this one spawns at the origin.
    /// </summary>
    public void Nekranios_Hurt()
    {
        GameObject sound = Instantiate(SoundPrefab, new Vector2(0,0), Quaternion.identity);
        sound.GetComponent<AudioSource>().pitch = 1;
        sound.GetComponent<AudioSource>().clip = Nekranios_HurtSFX;
        sound.GetComponent<AudioSource>().Play();
    }

    public void Nekranios_Scream()
    {
        GameObject sound = Instantiate(SoundPrefab, new Vector2(0,0), Quaternion.identity);
        sound.GetComponent<AudioSource>().pitch = 1;
        sound.GetComponent<AudioSource>().clip = Nekranios_ScreamSFX;
        sound.GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// Varies the pitch from 0.9 to 1.1 even though it spawns at the origin, so successive
    /// fireballs sound slightly different.
    /// </summary>
    public void Feuerball_Spawn()
    {
        GameObject sound = Instantiate(SoundPrefab, new Vector2(0,0), Quaternion.identity);
        sound.GetComponent<AudioSource>().pitch = Random.Range(0.9f,1.1f);
        sound.GetComponent<AudioSource>().clip = Feuerball_SpawnSFX;
        sound.GetComponent<AudioSource>().Play();
    }

    public void Nekranios_Explosion()
    {
        GameObject sound = Instantiate(SoundPrefab, new Vector2(0,0), Quaternion.identity);
        sound.GetComponent<AudioSource>().pitch = 1;
        sound.GetComponent<AudioSource>().clip = Nekranios_ExplosionSFX;
        sound.GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// Same pattern as the Nekranios methods: origin, pitch 1, one clip.
    /// </summary>
    public void SeesternMiniboss_Schrei()
    {
        GameObject sound = Instantiate(SoundPrefab, new Vector2(0,0), Quaternion.identity);
        sound.GetComponent<AudioSource>().pitch = 1;
        sound.GetComponent<AudioSource>().clip = SeesternMiniboss_Scream;
        sound.GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// Plays ChewSFX at pitch 1 from the origin.
    /// </summary>
    public void ChewSound()
    {
        GameObject sound = Instantiate(SoundPrefab, new Vector2(0,0), Quaternion.identity);
        sound.GetComponent<AudioSource>().pitch = 1;
        sound.GetComponent<AudioSource>().clip = ChewSFX;
        sound.GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// Octo_AttackScream and Steingolem_AttackScream each play their own scream clip at pitch 1
    /// from the origin.
    /// </summary>
    public void Octo_AttackScream()
    {
        GameObject sound = Instantiate(SoundPrefab, new Vector2(0,0), Quaternion.identity);
        sound.GetComponent<AudioSource>().pitch = 1;
        sound.GetComponent<AudioSource>().clip = OctoAttackScreamSFX;
        sound.GetComponent<AudioSource>().Play();
    }

    public void Steingolem_AttackScream()
    {
        GameObject sound = Instantiate(SoundPrefab, new Vector2(0,0), Quaternion.identity);
        sound.GetComponent<AudioSource>().pitch = 1;
        sound.GetComponent<AudioSource>().clip = SteinGolemBossAttackScreamSFX;
        sound.GetComponent<AudioSource>().Play();
    }
}

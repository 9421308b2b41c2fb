/*
 * Runs a two-player round: it holds the score, block counts, health and loss flags that the
 * player, hazard and breakable scripts read and write, and it refreshes the UI from them. Start
 * links the player components, gives each player the default attack, starts one hazard-spawning
 * coroutine per player, fills the spawn rows and draws the tool spots. After that, Update does the
 * following every frame: it syncs the hearts with health, applies losses, handles tool swaps and
 * handles the quit or restart buttons. Each player holds one tool and can swap it with a tool at
 * one of four shared spots, which also changes that player's attack prefab.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

//Using this namespace gives us the ability to access Scenes

public class GameController : MonoBehaviour
{
    //Hazard Spawn Locations
    public float[] hazardSpawnsP1;
    public float[] hazardSpawnsP2;

    //Random Hazards Spawn
    public GameObject[] hazardsP1;
    /// <summary>
    /// Prefabs picked at random for each spawn, with the index drawn over the whole array, so each
    /// array must hold at least one element.
    /// </summary>
    public GameObject[] hazardsP2;

    /// <summary>
    /// Scratch value that SpawnPlacementP1 writes and SpawnHazardsP1 reads straight after as the
    /// spawn y coordinate.
    /// </summary>
    private float hazardSpawnLocationP1;
    private float hazardSpawnLocationP2;

    /// <summary>
    /// Seconds each spawn coroutine waits before its first hazard; this delay also lets Start fill
    /// the spawn rows after the coroutines have already started.
    /// </summary>
    private float startWait = 5f;

    /// <summary>
    /// Seconds between spawns for each player; LoseTheGameP1 and LoseTheGameP2 raise it to 100000,
    /// which takes effect at that player's next wait.
    /// </summary>
    private float hazardSpawnWaitP1 = 3f;
    private float hazardSpawnWaitP2 = 3f;

    /// <summary>
    /// Length of one spawn batch; the batch loop sits inside while(true), so it does not cap how
    /// many hazards appear in total.
    /// </summary>
    private int hazardCountP1 = 10;
    private int hazardCountP2 = 10;

    /// <summary>
    /// Each hazard reads this once in its own Start, so a change affects only hazards created
    /// afterwards.
    /// </summary>
    public float scrollSpeed = 0.75f;

    /*---------------Script References---------------*/

	private Player1Controller P1Script;
    /// <summary>
    /// Found with FindObjectOfType; used for the initial attack and for locking movement and firing
    /// after a loss.
    /// </summary>
    private Player2Controller P2Script;

    /*-----------------------------------------------*/
	
	public GameObject Player1;
    public GameObject Player2;
	
	/// <summary>
	/// Taken from the Player1 object rather than searched for; tool swaps write the attack prefab
	/// through this reference.
	/// </summary>
	private Player1Controller Player1Script;
    private Player2Controller Player2Script;

    /// <summary>
    /// Set true when health reaches zero or the player touches an obstacle, and cleared only by the
    /// restart branch in LoseTheGameBOTH.
    /// </summary>
    public bool P1Lost = false;
    public bool P2Lost = false;

    public int blocksBrokenP1;
    public int blocksBrokenP2;

    /// <summary>
    /// The damage zones subtract one per hit, and the player controllers set it to zero on direct
    /// contact. CheckPlayerHealth shows three, two, one or no hearts for 3 or more, 2, 1, and 0 or
    /// less.
    /// </summary>
    public int healthP1 = 3;
    public int healthP2 = 3;

    //Score variable for tracking
    public int score;
    /// <summary>
    /// Set once both players have lost; while it is true, QuitGame ignores the menu buttons so that
    /// they restart the game instead.
    /// </summary>
    public bool loseGame;

    /// <summary>
    /// Heart icons for indices 0 to 2, so each array needs at least three entries.
    /// </summary>
    public GameObject[] P1Hearts;
    public GameObject[] P2Hearts;

    public GameObject spot1;
    public GameObject spot2;
    public GameObject spot3;
    public GameObject spot4;

    /// <summary>
    /// Tool objects drawn at each of the four spots; each array needs at least four entries, one
    /// per tool index from 0 to 3.
    /// </summary>
    public GameObject[] tools1;
    public GameObject[] tools2;
    public GameObject[] tools3;
    public GameObject[] tools4;

    /// <summary>
    /// Tool index held by each spot, from 0 to 3, or -1 when the spot is empty. Together with
    /// spotToolP1 and spotToolP2, the six holders start with 0, 1, 2, 3, -1 and -1. Swaps only
    /// exchange values, so while these defaults are kept each tool index sits in exactly one
    /// holder.
    /// </summary>
    public int toolspot1;
    public int toolspot2 = 1;
    public int toolspot3 = 2;
    public int toolspot4 = 3;

    /// <summary>
    /// Attack prefabs for each player: indices 0 to 3 match the tool indices, and index 4 is the
    /// attack used while the player holds no tool. Each array therefore needs five entries.
    /// </summary>
    public GameObject[] attackToolsP1;
    public GameObject[] attackToolsP2;

    /// <summary>
    /// Tool index the player holds, or -1 for none, which CheckSpotToolValueP1 and
    /// CheckSpotToolValueP2 turn into attackTools[4].
    /// </summary>
    private int spotToolP1 = -1;
    private int spotToolP2 = -1;

    /*------------UI Text References------------*/
    public Text gameOverText;
    public Text gameOverText1;

    public Text gameOverTextP1;
    public Text gameOverTextP11;
    public Text gameOverTextP2;
    public Text gameOverTextP21;

    public Text scoreText;
    public Text scoreText1;

    public Text blocksBrokenTextP1;
    public Text blocksBrokenTextP11;
    public Text blocksBrokenTextP2;
    public Text blocksBrokenTextP21;

    /*-----------------------------------------*/

    /*------How To Instantiate------*/

    // Start is called before the first frame update
    void Start()
    {
        /*------Declaring Script & GameObject To Player Variables------*/

        P1Script = FindObjectOfType<Player1Controller>();
        P2Script = FindObjectOfType<Player2Controller>();

        Player1Script = Player1.GetComponent<Player1Controller>();
        Player2Script = Player2.GetComponent<Player2Controller>();

        /*-------------------------------------------------------------*/

        /*------Initial Weapons------*/

        P1Script.attack = attackToolsP1[4];
        // Both players start without a tool, which matches the starting spotToolP1 and spotToolP2
        // of -1.
        P2Script.attack = attackToolsP2[4];

        /*---------------------------*/

        //Calls IEnumerator
        StartCoroutine(SpawnHazardsP1());
        // Each coroutine runs only up to its first wait here, so SetHazardSpawns below fills the
        // rows before any spawn reads them.
        StartCoroutine(SpawnHazardsP2());

        SetHazardSpawns();
        SetUIStuff();
        // Draws each spot from the starting toolspot values; until this runs, the spot objects
        // keep whatever active state the scene gave them.
        CheckWeaponSpots();

    }

    /*------Methods Activated Every Frame------*/
    void Update()
    {
        //Runs methods
        CheckPlayerHealth();
        LoseTheGameP1();
        LoseTheGameP2();
        LoseTheGameBOTH();
        // Swaps are checked after the loss checks, so a player who lost this frame can no longer
        // swap.
        WeaponSetter();
        QuitGame();

    }

    void QuitGame()
    {
        // During a round either menu button quits. Once both players have lost, loseGame is set and
        // the same buttons restart the game in LoseTheGameBOTH instead.
        if((Input.GetButtonDown("LeftMenuButton") || Input.GetButtonDown("RightMenuButton")) && loseGame == false)
        {
            Debug.Log("QUIT BOI");
            Application.Quit();
        }
    }

    /// <summary>
    /// Writes each counter into both of its paired Text fields. Update does not call it; the
    /// breakable scripts call it after each change, and Start calls it once to show the starting
    /// values.
    /// </summary>
    public void SetUIStuff()
    {
        scoreText.text = "Score: " + score;
        scoreText1.text = "Score: " + score;

        blocksBrokenTextP1.text = "Blocks Broken: " + blocksBrokenP1;
        blocksBrokenTextP11.text = "Blocks Broken: " + blocksBrokenP1;

        blocksBrokenTextP2.text = "Blocks Broken: " + blocksBrokenP2;
        blocksBrokenTextP21.text = "Blocks Broken: " + blocksBrokenP2;
    }

    void LoseTheGameP1()
    {

        // Health of zero or below sets P1Lost; nothing here clears it, so health rising again does
        // not undo the loss.
        if(healthP1 <= 0)
        {
            //Checks for loss
            P1Lost = true;
        }

        //If Lost is true...
        if(P1Lost == true)
        {
            //...the player movement stuff is turned off...
            P1Script.canMove = false;
            // Applied every frame while lost. The player's own coroutines check P1Lost before
            // restoring these flags, so the lock holds.
            P1Script.canFire = false;

            //...and enemies stop spawning
            hazardSpawnWaitP1 = 100000;
        }
    }

    void LoseTheGameP2()
    {

        if(healthP2 <= 0)
        {
            //Checks for loss
            P2Lost = true;
        }

        //If Lost is true...
        if(P2Lost == true)
        {
            //...the player movement stuff is turned off...
            P2Script.canMove = false;
            P2Script.canFire = false;

            //...and enemies stop spawning
            hazardSpawnWaitP2 = 100000;
        }
    }

    void LoseTheGameBOTH()
    {
        //Checks for game refresh if players lose
        if(P1Lost == true && P2Lost == true)
        {
            // Stays true from here on, so QuitGame no longer quits on the menu buttons.
            loseGame = true;
            if(Input.GetButtonDown("LeftMenuButton") || Input.GetButtonDown("RightMenuButton")){
                // LoadScene takes effect after this frame, so the flags reset below belong to the
                // old controller, which is about to be replaced. loseGame stays set, so QuitGame
                // does not quit in this frame.
                SceneManager.LoadScene("Level1");

                P1Lost = false;
                P2Lost = false;
            }
        }
    }

    /// <summary>
    /// Exchanges player one's held tool with spot 1's tool, but does not redraw the spot or change
    /// the attack; WeaponSetter makes the same exchange inline and then refreshes both.
    /// </summary>
    void SwapAttackWithToolSpot()
    {
        int temp = spotToolP1;

        spotToolP1 = toolspot1;
        toolspot1 = temp;
    }

    /// <summary>
    /// Maps the held tool index to an attack prefab: 0 to 3 pick the same index, -1 picks index 4,
    /// and any other value leaves the attack unchanged.
    /// </summary>
    void CheckSpotToolValueP1()
    {
        if(spotToolP1 == 0)
        {
            Player1Script.attack = attackToolsP1[0];
        }
        else if(spotToolP1 == 1)
        {
            Player1Script.attack = attackToolsP1[1];
        }
        else if(spotToolP1 == 2)
        {
            Player1Script.attack = attackToolsP1[2];
        }
        else if(spotToolP1 == 3)
        {
            Player1Script.attack = attackToolsP1[3];
        }
        else if(spotToolP1 == -1)
        {
            Player1Script.attack = attackToolsP1[4];
        }
    }

    /// <summary>
    /// Same mapping for player two, written through Player2Script.
    /// </summary>
    void CheckSpotToolValueP2()
    {
        if(spotToolP2 == 0)
        {
            Player2Script.attack = attackToolsP2[0];
        }
        else if(spotToolP2 == 1)
        {
            Player2Script.attack = attackToolsP2[1];
        }
        else if(spotToolP2 == 2)
        {
            Player2Script.attack = attackToolsP2[2];
        }
        else if(spotToolP2 == 3)
        {
            Player2Script.attack = attackToolsP2[3];
        }
        else if(spotToolP2 == -1)
        {
            Player2Script.attack = attackToolsP2[4];
        }
    }

    /// <summary>
    /// Each player's four buttons map to spots 1 to 4, and the else-if chain allows one swap per
    /// player per frame. Example: player one holds -1 and spot 2 holds 1. LeftButtonTop2 leaves
    /// player one with 1 and spot 2 with -1, so spot 2 is drawn empty and the attack becomes
    /// attackToolsP1[1]. Pressing it again swaps them back.
    /// </summary>
    void WeaponSetter()
    {
        if(P1Lost == false)
        {
            if(Input.GetButtonDown("LeftButtonTop1") == true){
                int tempspot = spotToolP1;
                Debug.Log("tempspot: " + tempspot);

                spotToolP1 = toolspot1;
                toolspot1 = tempspot;

                Debug.Log("toolspot1: " + toolspot1 + " spotToolP1: " + spotToolP1);

                // Both refreshes are needed, because the swap changed both a spot value and the
                // held value.
                CheckWeaponSpots();
                CheckSpotToolValueP1();
            }

            else if(Input.GetButtonDown("LeftButtonTop2") == true)
            {
                int tempspot = spotToolP1;

                spotToolP1 = toolspot2;
                toolspot2 = tempspot;

                CheckWeaponSpots();
                CheckSpotToolValueP1();
            }

            else if(Input.GetButtonDown("LeftButtonBottom1") == true)
            {
                int tempspot = spotToolP1;

                spotToolP1 = toolspot3;
                toolspot3 = tempspot;

                CheckWeaponSpots();
                CheckSpotToolValueP1();
            }

            else if(Input.GetButtonDown("LeftButtonBottom2") == true)
            {
                int tempspot = spotToolP1;

                spotToolP1 = toolspot4;
                toolspot4 = tempspot;

                CheckWeaponSpots();
                CheckSpotToolValueP1();
            }
        }

        // Player two swaps with the same four spots, so a tool one player takes is unavailable to
        // the other until it is put back.
        if(P2Lost == false)
        {

            if(Input.GetButtonDown("RightButtonTop1") == true){
                int tempspot = spotToolP2;

                spotToolP2 = toolspot1;
                toolspot1 = tempspot;

                CheckWeaponSpots();
                CheckSpotToolValueP2();
            }

            else if(Input.GetButtonDown("RightButtonTop2") == true)
            {
                int tempspot = spotToolP2;

                spotToolP2 = toolspot2;
                toolspot2 = tempspot;

                CheckWeaponSpots();
                CheckSpotToolValueP2();
            }

            else if(Input.GetButtonDown("RightButtonBottom1") == true)
            {
                int tempspot = spotToolP2;

                spotToolP2 = toolspot3;
                toolspot3 = tempspot;

                CheckWeaponSpots();
                CheckSpotToolValueP2();
            }

            else if(Input.GetButtonDown("RightButtonBottom2") == true)
            {
                int tempspot = spotToolP2;

                spotToolP2 = toolspot4;
                toolspot4 = tempspot;

                CheckWeaponSpots();
                CheckSpotToolValueP2();
            }
        }
    }

    /// <summary>
    /// Turns off all four tool objects of spot 1; the WeaponSpots methods call this before turning
    /// one back on, so at most one tool shows per spot.
    /// </summary>
    void HideWeaponsSpot1()
    {
        tools1[0].SetActive(false);
        tools1[1].SetActive(false);
        tools1[2].SetActive(false);
        tools1[3].SetActive(false);
    }

    void HideWeaponsSpot2()
    {
        tools2[0].SetActive(false);
        tools2[1].SetActive(false);
        tools2[2].SetActive(false);
        tools2[3].SetActive(false);
    }

    void HideWeaponsSpot3()
    {
        tools3[0].SetActive(false);
        tools3[1].SetActive(false);
        tools3[2].SetActive(false);
        tools3[3].SetActive(false);
    }

    void HideWeaponsSpot4()
    {
        tools4[0].SetActive(false);
        tools4[1].SetActive(false);
        tools4[2].SetActive(false);
        tools4[3].SetActive(false);
    }

    /// <summary>
    /// Shows the tool whose index spot 1 holds, or none for -1; a value outside -1 to 3 leaves the
    /// spot as it was.
    /// </summary>
    void WeaponSpots1()
    {
        if(toolspot1 == 0)
        {
            HideWeaponsSpot1();
            tools1[0].SetActive(true);
        }
        else if (toolspot1 == 1)
        {
            HideWeaponsSpot1();
            tools1[1].SetActive(true);
        }
        else if (toolspot1 == 2)
        {
            HideWeaponsSpot1();
            tools1[2].SetActive(true);
        }
        else if (toolspot1 == 3)
        {
            HideWeaponsSpot1();
            tools1[3].SetActive(true);
        }
        else if (toolspot1 == -1)
        {
            HideWeaponsSpot1();
        }
    }

    void WeaponSpots2()
    {
        if(toolspot2 == 0)
        {
            HideWeaponsSpot2();
            tools2[0].SetActive(true);
        }
        else if (toolspot2 == 1)
        {
            HideWeaponsSpot2();
            tools2[1].SetActive(true);
        }
        else if (toolspot2 == 2)
        {
            HideWeaponsSpot2();
            tools2[2].SetActive(true);
        }
        else if (toolspot2 == 3)
        {
            HideWeaponsSpot2();
            tools2[3].SetActive(true);
        }
        else if (toolspot2 == -1)
        {
            HideWeaponsSpot2();
        }
    }

    void WeaponSpots3()
    {
        if(toolspot3 == 0)
        {
            HideWeaponsSpot3();
            tools3[0].SetActive(true);
        }
        else if (toolspot3 == 1)
        {
            HideWeaponsSpot3();
            tools3[1].SetActive(true);
        }
        else if (toolspot3 == 2)
        {
            HideWeaponsSpot3();
            tools3[2].SetActive(true);
        }
        else if (toolspot3 == 3)
        {
            HideWeaponsSpot3();
            tools3[3].SetActive(true);
        }
        else if (toolspot3 == -1)
        {
            HideWeaponsSpot3();
        }
    }

    void WeaponSpots4()
    {
        if(toolspot4 == 0)
        {
            HideWeaponsSpot4();
            tools4[0].SetActive(true);
        }
        else if (toolspot4 == 1)
        {
            HideWeaponsSpot4();
            tools4[1].SetActive(true);
        }
        else if (toolspot4 == 2)
        {
            HideWeaponsSpot4();
            tools4[2].SetActive(true);
        }
        else if (toolspot4 == 3)
        {
            HideWeaponsSpot4();
            tools4[3].SetActive(true);
        }
        else if (toolspot4 == -1)
        {
            HideWeaponsSpot4();
        }
    }

    /// <summary>
    /// Redraws all four spots, because a swap by either player can change any of them.
    /// </summary>
    void CheckWeaponSpots()
    {
        WeaponSpots1();
        WeaponSpots2();
        WeaponSpots3();
        WeaponSpots4();
    }

    //Method to assign correct UI heart colours
    public void CheckPlayerHealth()
    {
        // Public so the player controllers can clear the hearts at once when a collision sets
        // health to zero. Example: healthP1 of 2 hides heart 2 and shows hearts 1 and 0.
        if(healthP1 >= 3)
        {
            P1Hearts[2].SetActive(true);
            P1Hearts[1].SetActive(true);
            P1Hearts[0].SetActive(true);
        }
        else if(healthP1 == 2)
        {
            P1Hearts[2].SetActive(false);
            P1Hearts[1].SetActive(true);
            P1Hearts[0].SetActive(true);
        }
        else if(healthP1 == 1)
        {
            P1Hearts[2].SetActive(false);
            P1Hearts[1].SetActive(false);
            P1Hearts[0].SetActive(true);
        }
        else if(healthP1 <= 0)
        {
            P1Hearts[2].SetActive(false);
            P1Hearts[1].SetActive(false);
            P1Hearts[0].SetActive(false);
        }

        if(healthP2 >= 3)
        {
            P2Hearts[2].SetActive(true);
            P2Hearts[1].SetActive(true);
            P2Hearts[0].SetActive(true);
        }
        else if(healthP2 == 2)
        {
            P2Hearts[2].SetActive(false);
            P2Hearts[1].SetActive(true);
            P2Hearts[0].SetActive(true);
        }
        else if(healthP2 == 1)
        {
            P2Hearts[2].SetActive(false);
            P2Hearts[1].SetActive(false);
            P2Hearts[0].SetActive(true);
        }
        else if(healthP2 <= 0)
        {
            P2Hearts[2].SetActive(false);
            P2Hearts[1].SetActive(false);
            P2Hearts[0].SetActive(false);
        }
    }

    /// <summary>
    /// Replaces any inspector values with six fixed rows per player. Index i matches lane i+1 in
    /// the player controllers; for example, hazardSpawnsP1[0] = 3.61065 is gridSpace 1.
    /// </summary>
    void SetHazardSpawns()
    {
        //Hazard Spawns Variables
		//Player 1
        hazardSpawnsP1 = new float[6];

        hazardSpawnsP1[0] = 3.61065f;
        hazardSpawnsP1[1] = 3.0546f;
        hazardSpawnsP1[2] = 2.4996f;
        hazardSpawnsP1[3] = 1.9416f;
        hazardSpawnsP1[4] = 1.3886f;
        hazardSpawnsP1[5] = 0.8306f;
		//Player 2
        hazardSpawnsP2 = new float[6];

        hazardSpawnsP2[0] = -0.83195f;
        hazardSpawnsP2[1] = -1.388f;
        hazardSpawnsP2[2] = -1.943f;
        hazardSpawnsP2[3] = -2.501f;
        hazardSpawnsP2[4] = -3.054f;
        hazardSpawnsP2[5] = -3.612f;
    }

    void SpawnPlacementP1()
    {
        // Random.Range with int arguments excludes the upper bound, so randNum is 0 to 5, one
        // value per row.
        int randNum = UnityEngine.Random.Range(0,6);

        if(randNum == 0)
        {
            hazardSpawnLocationP1 = hazardSpawnsP1[0];
        }
        else if(randNum == 1)
        {
            hazardSpawnLocationP1 = hazardSpawnsP1[1];
        }
        else if(randNum == 2)
        {
            hazardSpawnLocationP1 = hazardSpawnsP1[2];
        }
        else if(randNum == 3)
        {
            hazardSpawnLocationP1 = hazardSpawnsP1[3];
        }
        else if(randNum == 4)
        {
            hazardSpawnLocationP1 = hazardSpawnsP1[4];
        }
        else if(randNum == 5)
        {
            hazardSpawnLocationP1 = hazardSpawnsP1[5];
        }
    }

    void SpawnPlacementP2()
    {
        int randNum = UnityEngine.Random.Range(0,6);

        if(randNum == 0)
        {
            hazardSpawnLocationP2 = hazardSpawnsP2[0];
        }
        else if(randNum == 1)
        {
            hazardSpawnLocationP2 = hazardSpawnsP2[1];
        }
        else if(randNum == 2)
        {
            hazardSpawnLocationP2 = hazardSpawnsP2[2];
        }
        else if(randNum == 3)
        {
            hazardSpawnLocationP2 = hazardSpawnsP2[3];
        }
        else if(randNum == 4)
        {
            hazardSpawnLocationP2 = hazardSpawnsP2[4];
        }
        else if(randNum == 5)
        {
            hazardSpawnLocationP2 = hazardSpawnsP2[5];
        }
    }

    IEnumerator SpawnHazardsP1()
    {
        yield return new WaitForSeconds (startWait);

        while(true)
        {
            // Each pass picks a random prefab and row and, unless player one has lost, spawns it
            // at x = 6.389. From there, HazardMovementP1 moves it along -transform.right.
            for(int i = 0; i < hazardCountP1; i++)
            {
                GameObject hazard = hazardsP1[UnityEngine.Random.Range (0, hazardsP1.Length)];
                SpawnPlacementP1();
                Vector2 spawnPosition = new Vector2(6.389f, hazardSpawnLocationP1);
                Quaternion spawnRotation = Quaternion.identity;
                // A loss during the wait stops the spawn that was already waiting.
                if(P1Lost == false)
                {
                    Instantiate(hazard, spawnPosition, spawnRotation);
                }
                // hazardSpawnWaitP1 is read again for every wait, so a loss makes the next wait
                // 100000 seconds.
                yield return new WaitForSeconds (hazardSpawnWaitP1);
            }
        }
    }

    IEnumerator SpawnHazardsP2()
    {
        yield return new WaitForSeconds (startWait);

        while(true)
        {
            for(int i = 0; i < hazardCountP2; i++)
            {
                GameObject hazard = hazardsP2[UnityEngine.Random.Range (0, hazardsP2.Length)];
                SpawnPlacementP2();
                // Player two's hazards start at x = -6.389, and HazardMovementP2 moves them along
                // +transform.right.
                Vector2 spawnPosition = new Vector2(-6.389f, hazardSpawnLocationP2);
                Quaternion spawnRotation = Quaternion.identity;
                // A loss during the wait stops the spawn that was already waiting.
                if(P2Lost == false)
                {
                    Instantiate(hazard, spawnPosition, spawnRotation);
                }
                yield return new WaitForSeconds (hazardSpawnWaitP2);
            }
        }
    }
}

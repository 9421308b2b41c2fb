/*
 * Controls player one on six fixed lanes. gridSpace 1 to 6 picks a y coordinate, matching the rows
 * GameController uses for player one's hazards, while x follows the Rigidbody2D. Every frame it
 * reads the vertical axis to step one lane, snaps to that lane, clamps gridSpace to 1 to 6 and
 * checks the fire button. Moves and throws each lock themselves for a moment with a coroutine, and
 * GameController also writes canMove, canFire and attack. Touching a tagged obstacle ends this
 * player's round at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Player1Controller : MonoBehaviour
{
    /*------Reference to Game Controller------*/
    private GameController GameController;
    /*----------------------------------------*/

    private Rigidbody2D rb;

    /// <summary>
    /// Lane 1 is the top lane (y 3.61065) and lane 6 the bottom (y 0.8306).
    /// </summary>
    public int gridSpace;

    private float movement;

    public Transform weaponSpot;

    public GameObject attack;

    public bool canMove = true;
    public bool canFire = true;

    /*------How To Instantiate------*/

    // Start is called before the first frame update
    void Start()
    {   
        /*------Declaring GameController Variable------*/
        GameController = FindObjectOfType<GameController>();
        /*---------------------------------------------*/

        //Get Rigidbody2D Components
        rb = GetComponent<Rigidbody2D>();
    }

    void Update()
    {
        PlayerMovement();
        // Runs before ErrorCorrector, so a gridSpace outside 1 to 6 leaves the position unchanged
        // for one frame before it is clamped.
        CheckPlayerLocation();
        ErrorCorrector();
        WeaponChecker();
    }

    void CheckPlayerLocation()
    {
        if(gridSpace == 1)
        {
            transform.position = new Vector2(rb.position.x, 3.61065f);
        }
        else if(gridSpace == 2)
        {
            transform.position = new Vector2(rb.position.x, 3.0546f);
        }
        else if(gridSpace == 3)
        {
            transform.position = new Vector2(rb.position.x, 2.4996f);
        }
        else if(gridSpace == 4)
        {
            transform.position = new Vector2(rb.position.x, 1.9416f);
        }
        else if(gridSpace == 5)
        {
            transform.position = new Vector2(rb.position.x, 1.3886f);
        }
        else if(gridSpace == 6)
        {
            transform.position = new Vector2(rb.position.x, 0.8306f);
        }
    }

    void PlayerMovement()
    {
        if(canMove == true)
        {
            movement = Input.GetAxis("VerticalWS");

            // Pushing the axis down raises gridSpace. Example: gridSpace 3 with an axis value of
            // -0.8 becomes gridSpace 4, which CheckPlayerLocation turns into y 1.9416 in the same
            // frame. Axis values within ±0.15 are ignored.
            if(movement < -.15 && gridSpace < 6)
            {
                gridSpace = gridSpace + 1;

                // Locks input for 0.25 s, so holding the axis steps one lane every quarter second
                // instead of every frame.
                StartCoroutine(WaitBeforeMovement());
            }

            if(movement > .15 && gridSpace > 1)
            {
                gridSpace = gridSpace - 1;

                StartCoroutine(WaitBeforeMovement());
            }
        }
    }

    void ErrorCorrector()
    {
        if(movement > 0.15)
        {
            movement = 0.15f;
        }
        else if(movement < -0.15)
        {
            movement = -0.15f;
        }

        if(gridSpace > 6)
        {
            gridSpace = 6;
        }
        if (gridSpace < 1){
            gridSpace = 1;
        }
    }

    void WeaponChecker()
    {
        // canFire stays false for the whole throw, so only one attack exists at a time.
        if(canFire == true && Input.GetButtonDown("LeftButtonBottom3") == true)
        {
            StartCoroutine(WeaponThrow());
        }
    }

    IEnumerator WeaponThrow()
    {
        canFire = false;
        
        //Instantiate Attack
        GameObject thisAttack = Instantiate(attack, weaponSpot);
        // The attack is created as a child of weaponSpot. Player one's attack prefab must carry
        // HazardMovementP2, which moves it along +transform.right at secondSpeed.
        HazardMovementP2 script = thisAttack.GetComponent<HazardMovementP2>();

        yield return new WaitForSeconds (0.25f);

        // Negating 15 to -15 sends the tool back for the final 0.25 s before it is destroyed, 0.5
        // s after the throw.
        script.secondSpeed *= -1;

        yield return new WaitForSeconds (0.25f);
        
        Destroy(thisAttack);

        // A loss during the throw keeps firing locked.
        canFire = !GameController.P1Lost;
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        //What happens if the object is hit
        if(col.CompareTag("Dirt"))
        {
            TriggerStuff();
        }
        else if(col.CompareTag("Stone"))
        {
            TriggerStuff();
        }
        else if(col.CompareTag("Flower"))
        {
            TriggerStuff();
        }
        else if(col.CompareTag("Slime"))
        {
            TriggerStuff();
        }
    }

    void TriggerStuff()
    {
        // Zero health makes LoseTheGameP1 apply the loss, and the direct CheckPlayerHealth call
        // clears the hearts in this same frame.
        GameController.healthP1 = 0;
        GameController.P1Lost = true;
        GameController.CheckPlayerHealth();
    }

    IEnumerator WaitBeforeMovement()
    {
        canMove = false;

        yield return new WaitForSeconds (0.25f);

        // A loss during the wait keeps movement locked.
        canMove = !GameController.P1Lost;

        // Clears the stored axis value; PlayerMovement reads the axis again the next time it runs.
        movement = 0;
    }
}

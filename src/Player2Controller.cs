/*
 * Controls player two on six fixed lanes below the centre line, with gridSpace 1 to 6 matching
 * GameController's hazardSpawnsP2 rows while x follows the Rigidbody2D. Each frame it reads the
 * VerticalUPDOWN axis, steps at most one lane, snaps to it, clamps gridSpace and checks
 * RightButtonBottom3 to throw. Movement and throwing lock themselves with coroutines, and
 * GameController also writes canMove, canFire and attack. Contact with a tagged obstacle ends this
 * player's round at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Player2Controller : MonoBehaviour
{
    /*------Reference to Game Controller------*/
    private GameController GameController;
    /*----------------------------------------*/
    
    private Rigidbody2D rb;

    /// <summary>
    /// Lane 1 is y -0.83195, nearest the centre, and lane 6 is y -3.612.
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
        // Runs before ErrorCorrector, so an out-of-range gridSpace leaves the position unchanged
        // for one frame.
        CheckPlayerLocation();
        ErrorCorrector();
        WeaponChecker();
    }

    void CheckPlayerLocation()
    {
        if(gridSpace == 1)
        {
            transform.position = new Vector2(rb.position.x, -0.83195f);
        }
        else if(gridSpace == 2)
        {
            transform.position = new Vector2(rb.position.x, -1.388f);
        }
        else if(gridSpace == 3)
        {
            transform.position = new Vector2(rb.position.x, -1.943f);
        }
        else if(gridSpace == 4)
        {
            transform.position = new Vector2(rb.position.x, -2.501f);
        }
        else if(gridSpace == 5)
        {
            transform.position = new Vector2(rb.position.x, -3.054f);
        }
        else if(gridSpace == 6)
        {
            transform.position = new Vector2(rb.position.x, -3.612f);
        }
    }

    void PlayerMovement()
    {
        if(canMove == true)
        {
            movement = Input.GetAxis("VerticalUPDOWN");

            // Pushing the axis down raises gridSpace. Example: gridSpace 2 with an axis value of
            // -0.5 becomes 3, giving y -1.943 in the same frame. Axis values within ±0.15 do
            // nothing.
            if(movement < -.15 && gridSpace < 6)
            {
                gridSpace = gridSpace + 1;

                // Blocks further steps for 0.25 s, so a held axis moves one lane per quarter
                // second.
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
        // Zero health lets LoseTheGameP2 apply the loss, and CheckPlayerHealth clears the hearts
        // in this frame.
        GameController.healthP2 = 0;
        GameController.P2Lost = true;
        GameController.CheckPlayerHealth();
    }

    void WeaponChecker()
    {
        // canFire is false for the whole throw, so only one attack exists at a time.
        if(canFire == true && Input.GetButtonDown("RightButtonBottom3") == true)
        {
            StartCoroutine(WeaponThrow());
        }
    }

    IEnumerator WaitBeforeMovement()
    {
        canMove = false;

        yield return new WaitForSeconds (0.25f);

        // A loss during the wait keeps movement locked.
        canMove = !GameController.P2Lost;

        movement = 0;
    }

    IEnumerator WeaponThrow()
    {
        canFire = false;
        
        //Instantiate Attack
        GameObject thisAttack = Instantiate(attack, weaponSpot);
        // Created as a child of weaponSpot. Player two's attack prefab must carry
        // HazardMovementP1, which moves it along -transform.right at secondSpeed.
        HazardMovementP1 script = thisAttack.GetComponent<HazardMovementP1>();

        yield return new WaitForSeconds (0.25f);

        // The sign flip turns 15 into -15 and sends the tool back for its last 0.25 s; it is
        // destroyed 0.5 s after the throw.
        script.secondSpeed *= -1;

        yield return new WaitForSeconds (0.25f);
        
        Destroy(thisAttack);
        
        // A loss during the throw keeps firing locked.
        canFire = !GameController.P2Lost;
    }
}

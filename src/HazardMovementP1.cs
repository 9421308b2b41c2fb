/*
 * Moves a hazard or thrown tool along -transform.right by resetting its Rigidbody2D velocity every
 * frame. Objects tagged Dirt, Stone, Flower or Slime use the controller's scrollSpeed, and
 * anything else uses secondSpeed.
 */
using UnityEngine;

public class HazardMovementP1 : MonoBehaviour
{
    /*------Reference to Game Controller------*/
    private GameController GameController;
    /*----------------------------------------*/

    private Rigidbody2D rb;

    public float speed;
    public float secondSpeed;

    /*------How To Instantiate------*/

    // Start is called before the first frame update
    void Start()
    {   
        /*------Declaring GameController Variable------*/
        GameController = FindObjectOfType<GameController>();
        /*---------------------------------------------*/

        rb = GetComponent<Rigidbody2D>();

        speed = GameController.scrollSpeed;

        // Set in Start, which runs before a thrown tool's first frame, so Player2Controller's
        // later sign flip is not undone.
        secondSpeed = 15f;
    }

    void Update()
    {
        if(this.gameObject.CompareTag("Dirt") || this.gameObject.CompareTag("Stone") || this.gameObject.CompareTag("Flower") || this.gameObject.CompareTag("Slime"))
        {
            rb.velocity = -transform.right * speed;
        }
        else{
            rb.velocity = -transform.right * secondSpeed;
        }
    }

}

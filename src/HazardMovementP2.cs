/*
 * Moves a hazard or thrown tool along +transform.right, overwriting its Rigidbody2D velocity every
 * frame. Objects tagged Dirt, Stone, Flower or Slime use scrollSpeed, and all others use
 * secondSpeed.
 */
using UnityEngine;

public class HazardMovementP2 : MonoBehaviour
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

        // Player1Controller negates this after 0.25 s on its thrown tool, turning 15 into -15 so
        // that the tool travels back.
        secondSpeed = 15f;
    }

    void Update()
    {
        if(this.gameObject.CompareTag("Dirt") || this.gameObject.CompareTag("Stone") || this.gameObject.CompareTag("Flower") || this.gameObject.CompareTag("Slime"))
        {
            rb.velocity = transform.right * speed;
        }
        else{
            rb.velocity = transform.right * secondSpeed;
        }
    }

}

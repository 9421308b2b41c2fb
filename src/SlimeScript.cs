using UnityEngine;

/// <summary>
/// Breaks a slime obstacle only when a Sword1 or Sword2 attack touches it. A break adds 10 to the
/// shared score and increments that player's broken-block count.
/// </summary>
public class SlimeScript : MonoBehaviour
{
    /*------Reference to Game Controller------*/
    private GameController GameController;
    /*----------------------------------------*/

    /*------How To Instantiate------*/

    // Start is called before the first frame update
    void Start()
    {
        /*------Declaring GameController Variable------*/
        GameController = FindObjectOfType<GameController>();
        /*---------------------------------------------*/
    }

    /*------What Happens When Collider Hits------*/

    private void OnTriggerEnter2D(Collider2D col)
    {
        //What happens if the object is hit
        if(col.CompareTag("Sword1"))
        {
            //Score + Blocks Broken
            GameController.blocksBrokenP1 += 1;
            GameController.score += 10;
            // The text refresh must happen before Destroy, while the controller reference is still
            // used in this call.
            GameController.SetUIStuff();

            //Destroys itself
            Destroy(gameObject);
        }
        else if(col.CompareTag("Sword2")){
            //Score + Blocks Broken
            GameController.blocksBrokenP2 += 1;
            GameController.score += 10;
            GameController.SetUIStuff();

            //Destroys itself
            Destroy(gameObject);
        }
    }
}

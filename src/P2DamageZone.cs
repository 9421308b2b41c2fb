using UnityEngine;

/// <summary>
/// Mirror of P1DamageZone for player 2's hearts.
/// </summary>
public class P2DamageZone : MonoBehaviour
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
        if(col.CompareTag("Dirt"))
        {
            // Same as player 1: there is no floor, and negative health still counts as lost.
            GameController.healthP2 = GameController.healthP2 - 1;
        }
        else if(col.CompareTag("Stone"))
        {
            GameController.healthP2 = GameController.healthP2 - 1;
        }
        else if(col.CompareTag("Flower"))
        {
            GameController.healthP2 = GameController.healthP2 - 1;
        }
        else if(col.CompareTag("Slime"))
        {
            GameController.healthP2 = GameController.healthP2 - 1;
        }
    }
}

using UnityEngine;

/// <summary>
/// Costs player 1 one heart for each obstacle that enters this trigger. Only the four obstacle tags
/// count, so thrown tools pass without damage.
/// </summary>
public class P1DamageZone : MonoBehaviour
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
            // There is no floor here. Health can go negative, which the <= 0 checks in
            // GameController allow for.
            GameController.healthP1 = GameController.healthP1 - 1;
        }
        else if(col.CompareTag("Stone"))
        {
            GameController.healthP1 = GameController.healthP1 - 1;
        }
        else if(col.CompareTag("Flower"))
        {
            GameController.healthP1 = GameController.healthP1 - 1;
        }
        else if(col.CompareTag("Slime"))
        {
            GameController.healthP1 = GameController.healthP1 - 1;
        }
    }
}

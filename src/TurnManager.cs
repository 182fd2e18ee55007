/*
 * Counts turns within a round in static state that persists across reloads of the Game scene.
 * GameManager calls NextTurn when time runs out, and SetMaxTurn must be called first with the
 * room's player count.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TurnManager : MonoBehaviour
{
    [SerializeField]
    RoundManager roundManager;

    private static int currentTurn = 0;
    private static int maxTurn = 0;


    public static void NextTurn()
    {
        Debug.Log("turn(before) : " + currentTurn);
        ++currentTurn;
        Debug.Log("turn(after) : " + currentTurn);

        // With maxTurn 2, the turn moving from 1 to 2 wraps to 0 and advances the round instead of
        // reloading the scene.
        if (currentTurn >= maxTurn)
        {
            currentTurn = 0;
            RoundManager.NextRound();
        }
        else if (PhotonServer.ConfirmServerActive())
        {
                Debug.Log("msg next turn");
                SceneManager.LoadScene("Game");
        }
    }

    public static int CurrentTurn()
    {
        return currentTurn;
    }

    public static void SetMaxTurn(int value)
    {
        maxTurn  = value;
        Debug.Log("room : " + PhotonServer.InRoomPlayerCount());
        Debug.Log("maxturn : " + maxTurn);
    }
}

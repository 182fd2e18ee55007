/*
 * Counts rounds in static state that survives scene reloads. TurnManager calls NextRound after
 * each full cycle of turns, and SetMaxRound sets the limit.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class RoundManager : MonoBehaviour
{
    private static int currentRound = 0;
    private static int maxRound = 1;

    public static void NextRound()
    {
        Debug.Log("Round(before) : " + currentRound);
        ++currentRound;
        Debug.Log("Round(after) : " + currentRound);
        // With maxRound 3, the round moving from 2 to 3 ends the match: the counter resets and
        // every client in the room is disconnected.
        if (currentRound >= maxRound)
        {
            currentRound = 0;
            PhotonServer.DisconnectInRoomAllClient();
            Debug.Log("DisconnectAllClient");
        }
        else if (PhotonServer.ConfirmServerActive())
        {
            Debug.Log("msg nextround");
            SceneManager.LoadScene("Game");
        }
    }

    public static int CurrentRound()
    {
        return currentRound;
    }

    public static void SetMaxRound(int value)
    {
        maxRound = value;
        Debug.Log("room : " + PhotonServer.InRoomPlayerCount());
        Debug.Log("maxRound : " + maxRound);
    }
}

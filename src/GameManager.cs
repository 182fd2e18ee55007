/*
 * Spawns this client's networked character when the Game scene starts, and advances the turn once
 * the shared timer drops below zero.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    const string instancePrefabCatName = "Prefab/Cat";
    const string instancePrefabRabbitName = "Prefab/Rabbit";

    [SerializeField]
    TimeManager timeManager;

    string[] instanceList = { instancePrefabCatName, instancePrefabRabbitName };

    void Awake()
    {
    }

    void Start()
    {
        // The prefab choice rotates with the turn: with ID 0, turn 1 and two players, (0 + 1) % 2
        // = 1 picks Rabbit at x = 100.
        int playerOwnID = (PlayerStatus.ID + TurnManager.CurrentTurn()) % PhotonServer.InRoomPlayerCount();

        GameObject player = PhotonNetwork.Instantiate(
            instanceList[playerOwnID],
            new Vector3(-100 + playerOwnID * 200,0,0), Quaternion.identity, 0
        );
    }

    void Update()
    {
        if (timeManager.RemainingTimer() < 0)
        {
            Debug.Log("nextturn(before) :" + TurnManager.CurrentTurn());
            TurnManager.NextTurn();
        }
    }
}

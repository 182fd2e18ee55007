/*
 * Shows matchmaking progress in a UI Text and starts the game once the room is full. Each frame it
 * reads the counts from MatchingManager and shows an animated connecting message while the count
 * is zero. When the count reaches the maximum, it sets the turn and round limits before loading
 * the Game scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PlayerNumText : MonoBehaviour
{
    [SerializeField]
    MatchingManager matchingManager;

    Text text;

    int maxPlayerNum;
    int nowPlayerNum;

    int nowDotNum;

    void Start()
    {
        text = GetComponent<Text>();
        text.text = "接続中";
    }

    void Update()
    {
        RenderText();
        if (matchingManager.NowPlayerNum == matchingManager.MaxPlayerNum)
        {
            GoToNextScene();
        }
    }

    void RenderText()
    {
        int nowPlayerNum = matchingManager.NowPlayerNum;

        if (nowPlayerNum == 0)
        {
            Connecting();
            return;
        }

        text.text = "現在この部屋には" + nowPlayerNum + "/" + matchingManager.MaxPlayerNum + "人います！";
    }

    void Connecting()
    {
        // Every 30 frames the dot count cycles through 0, 1, 2 and 3, then back to 0.
        if ((Time.frameCount % 30 == 0))
        {
            text.text = "接続中";
            for (int i = 0; i < nowDotNum; i++)
            {
                text.text += ".";
            }
            ++nowDotNum;

            if (3 < nowDotNum)
            {
                nowDotNum = 0;
            }
        }
    }

    void GoToNextScene()
    {
        TurnManager.SetMaxTurn(PhotonServer.InRoomPlayerCount());
        RoundManager.SetMaxRound(3);

        SceneManager.LoadScene("Game");
    }
}

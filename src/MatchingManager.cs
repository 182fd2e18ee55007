/*
 * Tracks how many players are in the current Photon room, polling every frame and reporting zero
 * outside a room. PlayerNumText compares this count against the fixed maximum of two.
 */
using UnityEngine;

public class MatchingManager : MonoBehaviour
{
    const int maxPlayerNum = 2;

    int nowPlayerNum = 0;

    public int MaxPlayerNum
    {
        get
        {
            return maxPlayerNum;
        }
    }

    public int NowPlayerNum
    {
        get
        {
            return nowPlayerNum;
        }
    }

    void Start()
    {
        Debug.Log("Maching Start");
    }

    void Update()
    {
        if (PhotonNetwork.inRoom)
        {
            nowPlayerNum = PhotonServer.InRoomPlayerCount();
        }
        else
        {
            nowPlayerNum = 0;
        }
    }
}

/*
 * Counts timer down once per second: timerFrame drains 60 units per second and, on reaching zero,
 * refills and takes one from timer; SyncTimer sets the value.
 */
using UnityEngine;

public class TimeManager : MonoBehaviour
{
    const int fps = 60;
    const int timeLimit = 5;

    [SerializeField]
    PhotonView MyPhotonView;

    int timer;
    float timerFrame;


    void Start()
    {
        //　最大のタイマーを与える
        SyncTimer(timeLimit);

    }

    void Update()
    {
        if (timerFrame <= 0)
        {
            --timer;
            timerFrame += fps;
        }
        timerFrame -= Time.deltaTime * fps;
    }
    public int RemainingTimer()
    {
        return timer;
    }

    [PunRPC]
    void SyncTimer(int value)
    {
        timer = value;
    }

}

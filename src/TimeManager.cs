using UnityEngine;

public class TimeManager : MonoBehaviour
{
    const int fps = 60;
    const int timeLimit = 5;

    [SerializeField]
    PhotonView MyPhotonView;

    int timer;
    int timerFrame;


    void Start()
    {
        //　最大のタイマーを与える
        MyPhotonView.RPC("SyncTimer", PhotonTargets.All, timeLimit);

    }

    void Update()
    {
        if ((timerFrame % fps) == 0)
        {
            --timer;
        }
        ++timerFrame;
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

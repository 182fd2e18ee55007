/*
 * Copies the TimeManager's remaining time into a label every frame, prefixed with "Timer : ".
 */
using UnityEngine;
using UnityEngine.UI;

public class TimerUI : MonoBehaviour
{
    [SerializeField]
    TimeManager timeManager;
    [SerializeField]
    Text timeText;
    
    void Start()
    {

    }

    void Update()
    {
        timeText.text = "Timer : " + timeManager.RemainingTimer();

    }
}

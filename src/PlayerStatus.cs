/*
 * Holds this client's player ID in a static field that stays set across scene loads.
 */
using UnityEngine;

public class PlayerStatus : MonoBehaviour
{
    public static int ID;

    void Start()
    {
    }

    void Update()
    {
    }

}

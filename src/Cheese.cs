/*
 * A cheese that records its starting height when Start runs, rides along with a carrier by being
 * parented to its transform, and is unparented and set at a world position when put down.
 */
using UnityEngine;

public class Cheese : MonoBehaviour
{
    // シーン開始時の高さ
    private float startPosY;

    // 箱の中に入っているか
    private bool isInBox = false;

    void Start()
    {
        startPosY = transform.position.y;
    }

    public float StartPosY
    {
        get
        {
            return startPosY;
        }
    }

    public bool IsInBox
    {
        get
        {
            return isInBox;
        }
        set
        {
            isInBox = value;
        }
    }

    // 運ぶプレイヤーについていく
    public void Take(Transform carrier)
    {
        transform.SetParent(carrier);
    }

    // 運ばれなくなり、その位置に置かれる
    public void Put(Vector3 position)
    {
        transform.SetParent(null);
        transform.position = position;
    }
}

/*
 * Keeps a count of cheese held in a box object that must carry a BoxCollider. Other components
 * raise or lower the count through AddCheeseCount and MinusCheeseCount, and read it back along
 * with the accept distance set in the Inspector.
 */
using UnityEngine;

// 必要なColliderを入れておく
[RequireComponent(typeof(BoxCollider))]
public class CheeseBase : MonoBehaviour
{
    // 箱の中に入っているcheeseの数
    int cheeseCount = 0;

    [SerializeField]
    private string cheeseTagName = "Cheese";

    [SerializeField]
    private float cheeseAcceptDistance = 1.0f;

    void Start()
    {

    }

    void Update()
    {

    }


    public float CheeseAcceptDistance
    {
        get
        {
            return cheeseAcceptDistance;
        }
    }

    public int CheeseCount
    {
        get
        {
            return cheeseCount;
        }
    }

    public void AddCheeseCount()
    {
        ++cheeseCount;
    }

    public void MinusCheeseCount()
    {
        --cheeseCount;
    }

    void ResetCheeseCount()
    {
        cheeseCount = 0;
    }
}

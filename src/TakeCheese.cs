/*
 * Lets the player carry one cheese at a time, toggled by a key, at reduced speed. Picking takes
 * the nearest tagged object that is inside rangeTake and the takeDeg cone and has a Cheese
 * component. Putting drops it distancePut ahead at its start height. It then checks the cheese
 * against the CheeseBase object so the base count follows each cheese's IsInBox flag.
 */
using UnityEngine;

[RequireComponent(typeof(PlayerController))]
public class TakeCheese : MonoBehaviour
{
    private PlayerController playerController;
    /// <summary>
    /// Speed read in Start; both speed modes scale from it, so Start must run before any pick.
    /// </summary>
    private float startSpeed;
    private bool isTakeCheese;
    private Cheese takenCheese;
    private Transform ownTrans;

    [SerializeField]
    private string cheeseTagName = "Cheese";

    [SerializeField]
    private float rangeTake = 1.0f;

    [SerializeField]
    private float distancePut = 0.9f;

    [SerializeField]
    private float takeDeg = 45.0f;

    [SerializeField]
    private KeyCode takeCheeseKey = KeyCode.Space;


    /// <summary>
    /// Carrying multiplies the speed range: startSpeed 10 with slowLevel 0.5 gives limits of 5 and
    /// -5.
    /// </summary>
    [SerializeField]
    [Range(0.0f, 1.0f)]
    private float slowLevel = 0.5f;

    void Start()
    {
        ownTrans = GetComponent<Transform>();
        playerController = GetComponent<PlayerController>();
        startSpeed = playerController.maximumSpeed;
    }

    void Update()
    {
        if (Input.GetKeyDown(takeCheeseKey))
        {
            if (!isTakeCheese)
            {
                PickCheese();
            }
            else
            {
                PutCheese();
            }
        }
    }


    void PickCheese()
    {
        GameObject[] targets = GameObject.FindGameObjectsWithTag(cheeseTagName);

        //距離の小さい順に並び変える(rangeTake問題が起こり得るため)
        SortByDistance(ref targets, ownTrans.position);

        // Sorting first makes the loop take the nearest eligible cheese rather than whichever one
        // the tag search returned first.
        foreach (GameObject target in targets)
        {
            Vector3 direction = target.GetComponent<Transform>().position - ownTrans.position;
            float distance = direction.magnitude;

            // A rangeTake of zero or less disables picking entirely; the range limit itself is
            // inclusive.
            if (rangeTake <= 0 || distance > rangeTake)
            {
                continue;
            }

            // Vector3.Angle returns 0 to 180 degrees, so a takeDeg of 45 allows a 90-degree cone
            // ahead.
            float deg = Vector3.Angle(ownTrans.forward, direction.normalized);
            if (deg <= takeDeg)
            {
                Cheese takeTarget = target.GetComponent<Cheese>();

                if (takeTarget)
                {
                    takeTarget.Take(ownTrans);
                    isTakeCheese = true;
                    PlayerSlowSpeed();
                    takenCheese = takeTarget;
                    break;
                }
                else
                {
                    // A tagged object without a Cheese component is skipped with a warning, and
                    // the next farther one is tried.
                    Debug.LogWarning(target.name + "doesn't set Cheese script");
                }
            }
        }
    }

    void PutCheese()
    {
        if (takenCheese == null)
        {
            return;
        }

        //チーズを置く場所
        Vector3 putPos = ownTrans.position + ownTrans.forward * distancePut;
        putPos.y = takenCheese.StartPosY;
        takenCheese.Put(putPos);

        //チーズがBoxに入っているかを確認する
        GameObject target = GameObject.FindGameObjectWithTag("CheeseBase");
        CheeseBase cheeseBase=null;
        if (target)
        {
            cheeseBase = target.GetComponent<CheeseBase>();
        }

        if (cheeseBase)
        {
            if (CheckCheeseIsInBox(putPos))
            {
                // IsInBox guards against double counting: putting an already boxed cheese back
                // inside leaves the count unchanged, and only a boxed cheese moved out decrements
                // it.
                if (!takenCheese.IsInBox)
                {
                    cheeseBase.AddCheeseCount();
                    takenCheese.IsInBox = true;
                }
            }
            else if (takenCheese.IsInBox)
            {
                cheeseBase.MinusCheeseCount();
                takenCheese.IsInBox = false;
            }
            Debug.Log("CheeseCount is " + cheeseBase.CheeseCount.ToString());
        }
        //リセット処理
        takenCheese = null;
        isTakeCheese = false;
        PlayerNormalSpeed();
    }

    /// <summary>
    /// Looks the base up again and returns false if the object, its CheeseBase or the carried
    /// cheese is missing. The distance check is inclusive, so an accept distance of 2 and a
    /// distance of 2 count as inside.
    /// </summary>
    bool CheckCheeseIsInBox(Vector3 putPos)
    {
        //カゴを取得
        GameObject cheeseBase = GameObject.FindGameObjectWithTag("CheeseBase");
        if (cheeseBase == null)
        {
            return false;
        }
        //カゴのスクリプトを取得
        CheeseBase cheeseBaseScript = cheeseBase.GetComponent<CheeseBase>();
        if (cheeseBaseScript == null)
        {
            return false;
        }
        //チーズを取得
        if (takenCheese == null)
        {
            return false;
        }

        //カゴとチーズの距離をとる
        Transform cheeseBaseTrans = cheeseBase.GetComponent<Transform>();

        float distance = (cheeseBaseTrans.position - putPos).magnitude;
        if (distance <= cheeseBaseScript.CheeseAcceptDistance)
        {
            return true;
        }
        return false;

    }

    void PlayerSlowSpeed()
    {
        playerController.maximumSpeed = startSpeed * slowLevel;
        playerController.minimumSpeed = -startSpeed * slowLevel;
    }

    void PlayerNormalSpeed()
    {
        playerController.maximumSpeed = startSpeed;
        playerController.minimumSpeed = -startSpeed;
    }

    /// <summary>
    /// Selection-style sort in place: each pass swaps any nearer later object into slot i, leaving
    /// the nearest of the rest there; arrays of zero or one element are left unchanged.
    /// </summary>
    void SortByDistance(ref GameObject[] target, Vector3 playerPos)
    {
        for (int i = 0; i < target.Length - 1; i++)
        {
            //目的地との位置ベクトルを計算
            Vector3 position = target[i].GetComponent<Transform>().position;
            float nowDistance = (playerPos - position).magnitude;

            for (int j = i + 1; j < target.Length; j++)
            {
                Vector3 nextPosition = target[j].GetComponent<Transform>().position;
                float nextDistance = (playerPos - nextPosition).magnitude;

                if (nowDistance > nextDistance)
                {
                    GameObject temp = target[i];
                    target[i] = target[j];
                    target[j] = temp;
                    nowDistance = nextDistance;
                }
            }
        }
    }
}

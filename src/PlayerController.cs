/*
 * Moves and turns the locally owned character from keyboard and mouse input. Start strips the
 * camera, the audio listener and this component from copies owned by other clients.
 * InitializeStatus then sets the tuning values and finds the scene camera and animator that Update
 * needs every frame.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    public float maximumSpeed;
    public float minimumSpeed;
    
    float acceleration;
    float deceleration;
    float moveSpeed;

    float mouseSensitivity;

    Animator animator;

    [SerializeField]
    Rigidbody myRigid;
    [SerializeField]
    AudioListener myAudioListener;
    [SerializeField]
    PhotonView myPV;
    [SerializeField]
    Camera myView;

    GameObject camera;

    void Start()
    {
        if (!myPV.isMine)
        {
            myAudioListener.gameObject.SetActive(false);
            myView.transform.gameObject.SetActive(false);
            Destroy(this);
        }

        InitializeStatus();


    }

    void Update()
    {
        TranslationObject();
        RotationObject();
    }

    void TranslationObject()
    {
        Vector3 cameraPos = camera.transform.position;
        Vector3 direction = Vector3.zero;
        
        // This is a horizontal unit vector from the character toward the camera. W lowers
        // moveSpeed toward minimumSpeed and S raises it toward maximumSpeed, so the sign of
        // moveSpeed decides which way the character moves along this vector.
        direction = cameraPos - transform.localPosition;

        direction.y = 0;
        direction = Vector3.Normalize(direction);

        if (Input.GetKey(KeyCode.W))
        {
            moveSpeed -= acceleration;
            if (moveSpeed <= minimumSpeed)
            {
                moveSpeed = minimumSpeed;
            }
        }
        else if (Input.GetKey(KeyCode.S))
        {
            moveSpeed += acceleration;
            if (moveSpeed >= maximumSpeed)
            {
                moveSpeed = maximumSpeed;
            }
        }
        else
        {
            // With no key held, speed decays geometrically: 1.0 becomes 0.3, then 0.09.
            moveSpeed *= deceleration;
        }

        transform.localPosition += direction * moveSpeed;
        animator.SetFloat("MoveSpeed", moveSpeed);
    }

    void RotationObject()
    {
        Vector3 rotationCenter = transform.localPosition;
        // The character spins in place around world up, by an angle in degrees that scales with
        // mouse X, frame time and a sensitivity of 200.
        transform.RotateAround(rotationCenter, Vector3.up, Input.GetAxis("Mouse X") * Time.deltaTime * mouseSensitivity);
    }

    void InitializeStatus()
    {
        camera = GameObject.Find("Main Camera");
        acceleration = 0.1f;
        deceleration = 0.3f;
        moveSpeed = 0.0f;
        
        mouseSensitivity = 200;

        animator = gameObject.GetComponentInChildren<Animator>();
    }
}

/*
 * Moves a CharacterController from axis input relative to the player's facing. Gravity and jumping
 * act through a separate vertical velocity. Holding left Control sets the collider height to
 * reducedHegiht at once, and releasing it starts Stand, which raises the height in steps.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
   public float speed = 12f;
   public float gravity = -9.81f;
   public float groundDistance = 0.4f;
   public float jumpHeight = 3f;

   public CharacterController controller;

   Vector3 velocity;
    Transform elozopoziciox;
    Transform elozopozicioz;
    Transform jelenlegipozx;
    Transform jelenlegipozz;
    public Animator animator;

    public Transform groundCheck;
   public LayerMask groundMask;

   bool isGrounded;

    public float reducedHegiht;
    CharacterController playerCol;
    float originalHeight;
    private void Start()
    {
       animator = GetComponent<Animator>();
       playerCol = GetComponent<CharacterController>();
       originalHeight = playerCol.height;

    }
    // Update is called once per frame
    void Update()
    {
        isGrounded = Physics.CheckSphere(groundCheck.position, groundDistance, groundMask);

        // A small negative value instead of zero keeps the controller pressed to the ground, so
        // the sphere check keeps detecting it.
        if(isGrounded && velocity.y < 0)
        {
            velocity.y = -2f;
        }
        float x = Input.GetAxis("Horizontal");
        float z = Input.GetAxis("Vertical");

        Vector3 move = transform.right * x + transform.forward * z;

        controller.Move(move * speed * Time.deltaTime);

        if (Input.GetButtonDown("Jump") && isGrounded)
        {
            // From v² = 2gh: with jumpHeight 3 and gravity -9.81, the velocity is sqrt(58.86),
            // about 7.67 units per second.
            velocity.y = Mathf.Sqrt(jumpHeight * -2 * gravity);
        }

        velocity.y += gravity * Time.deltaTime;

        // Multiplying by deltaTime again turns the velocity, integrated from gravity above, into
        // this frame's displacement.
        controller.Move(velocity * Time.deltaTime);

        if (Input.GetKeyDown(KeyCode.LeftControl))
        {
            Crouch();
        }
        else if(Input.GetKeyUp(KeyCode.LeftControl))
        {
            StartCoroutine(Stand());
        }

    }
    void Crouch()
    {
        playerCol.height = reducedHegiht;
    }
    IEnumerator Stand()
    {
        // Growth always starts from 1.5 and steps by 0.1 until it reaches originalHeight, with a
        // short wait per step.
        for (float i = 1.5f; i < originalHeight; i += 0.1f)
        {
            playerCol.height = i;
            yield return new WaitForSeconds(0.0075f);
        }
    }
}

/*
 * Moves a CharacterController each frame from summed touch and keyboard axes, turning it only
 * while there is forward or backward input.
 */
using UnityEngine;

public class CarMove : MonoBehaviour
{
    CharacterController controller;
    Transform m_Transform;

    void Awake () 
    {
        controller  = GetComponent<CharacterController>();
        m_Transform = transform;
    }

    void Update () 
    {
        float horizontal = TouchControlsKit.TCKInput.GetAxis("steeringWheel", TouchControlsKit.AxisType.X) + Input.GetAxis("Horizontal");
        float vertical = TouchControlsKit.TCKInput.GetAxis("moveJoystick", TouchControlsKit.AxisType.Y) + Input.GetAxis("Vertical");


        if (vertical != 0) 
        {
            m_Transform.Rotate(0, horizontal, 0);
        }

        // Speed is 5 units per second per unit of input, scaled by frame time; an input of 0.5
        // moves 2.5 units per second.
        Vector3 moveDirection = m_Transform.forward * vertical * 5;

        moveDirection *= Time.deltaTime;
        controller.Move(moveDirection);
    }
}

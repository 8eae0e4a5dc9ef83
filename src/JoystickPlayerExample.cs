/*
 * Pushes a rigidbody across the horizontal plane each physics step, with joystick vertical mapped
 * to forward and horizontal to right.
 */
using UnityEngine;
using UnityEngine.UI;

public class JoystickPlayerExample : MonoBehaviour {
    public float speed;
    public VariableJoystick variableJoystick;
    public Rigidbody rb;

    public void FixedUpdate() {
        Vector3 direction = Vector3.forward * variableJoystick.Vertical + Vector3.right * variableJoystick.Horizontal;
        rb.AddForce(direction * speed * Time.fixedDeltaTime, ForceMode.VelocityChange);
    }
}

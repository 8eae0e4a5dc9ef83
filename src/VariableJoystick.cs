/*
 * The joystick that JoystickPlayerExample drives its rigidbody by: the base Joystick behaviour.
 */
public class VariableJoystick : Joystick
{
}

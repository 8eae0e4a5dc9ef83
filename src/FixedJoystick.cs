/*
 * Uses the base Joystick behaviour unchanged, with no overrides.
 */
using UnityEngine;

public class FixedJoystick : Joystick
{
}

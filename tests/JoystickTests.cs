/*
 * Drives the on-screen joysticks of the mobile scheme through text commands and direct pointer
 * events, then checks the stick values, the visible base and the bodies the sticks move. Every
 * test loads scene 2 afresh with scheme 1, so no stick state carries over.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class JoystickTests : GameTest
{
    [Fact]
    public void J22_DragGivesInputWithinTheUnitCircle()
    {
        Play.Scene(2, 1);
        Joystick walk = Play.Get<Joystick>("WalkJoystick");
        Play.Run("drag WalkJoystick 50 0");
        Assert.Equal(0.5f, walk.Horizontal, 3);
        Assert.Equal(0, walk.Vertical, 3);
        Play.Run("drag WalkJoystick 300 400");
        // A drag of (300, 400) is 500 long, so it is cut to the unit circle: 300/500 = 0.6 and
        // 400/500 = 0.8. The 50-pixel drag above gives 0.5, so full deflection comes at 100.
        Assert.Equal(0.6f, walk.Horizontal, 3);
        Assert.Equal(0.8f, walk.Vertical, 3);
        Play.Run("wait 0.5");
        Assert.True(Play.At("Player").y > 3);
        Play.Run("lift WalkJoystick");
        Assert.Equal(0, walk.Horizontal);
        Assert.Equal(0, walk.Vertical);
    }

    [Fact]
    public void J22_FloatingJoystickShowsWhereTheFingerLands()
    {
        Play.Scene(2, 1);
        FloatingJoystick stick = Play.Get<FloatingJoystick>("FloatingJoystick");
        Assert.False(stick.background.gameObject.activeSelf);
        stick.OnPointerDown(new PointerEventData { position = new Vector2(1000, 600) });
        Assert.True(stick.background.gameObject.activeSelf);
        Assert.Equal(new Vector2(1000, 600), (Vector2)stick.background.position);
        stick.OnPointerUp(new PointerEventData());
        Assert.False(stick.background.gameObject.activeSelf);
    }

    [Fact]
    public void J22_DynamicJoystickFollowsAFarDrag()
    {
        Play.Scene(2, 1);
        DynamicJoystick stick = Play.Get<DynamicJoystick>("ShootJoystick");
        Play.Run("drag ShootJoystick 150 0");
        Assert.Equal(1, stick.Horizontal, 3);
        // Horizontal stops at 1, and the background's x of 1720 shows that the base was pulled
        // along by the drag beyond full deflection.
        Assert.Equal(1720, stick.background.position.x, 1);
    }

    [Fact]
    public void J22_ExamplePushesItsRigidbody()
    {
        Play.Scene(2, 1);
        Play.Run("drag VariableJoystick 100 0", "wait 0.5");
        Assert.InRange(Play.Get<Rigidbody>("JoystickExample").velocity.x, 4.8f, 5.6f);
        Assert.True(Play.At("JoystickExample").x > -14);
    }
}

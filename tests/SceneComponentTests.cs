/*
 * Builds bare GameObjects that each carry one scene script, adding a main camera found through its
 * tag where a script needs one. The tests then step the player loop by frames, waits or mouse
 * events and check the transforms and timer state the scripts leave behind.
 */
using UnityEngine;
using Xunit;

// The small scripts of the scenes, run by the player loop on objects as a scene holds them.
public class SceneComponentTests : Play
{
    static GameObject Camera(Vector3 position)
    {
        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.transform.position = position;
        camera.AddComponent<Camera>();
        return camera;
    }

    [Fact]
    public void TimerTogglesOncePerDurationAndLeavesPausedTimeOut()
    {
        // One frame starts the timer. The 210 frames after it cross three 1-second boundaries, and
        // Toggle returns true once for each boundary.
        var timer = new GameObject("Timer").AddComponent<Timer>();
        timer.SetTimeDuration(1);
        Player.Frame();
        int fired = 0;
        for (int i = 0; i < 210; i++)
        {
            Player.Frame();
            if (timer.Toggle()) fired++;
        }
        Assert.Equal(3, fired);
        // While the timer is paused, two seconds pass with no toggle. Elapsed time after resume
        // still lies between 3.4 and 3.6 s, so the paused span is not counted.
        timer.pause();
        Player.Wait(2);
        Assert.False(timer.Toggle());
        timer.resume();
        Assert.InRange(timer.GetElapsedSeconds(), 3.4f, 3.6f);
    }

    [Fact]
    public void CarRotationScriptTurnsOneDegreeAFrame()
    {
        var car = new GameObject("Car1");
        car.AddComponent<CarRotationScript>();
        // At one degree a frame, 90 frames turn the car a quarter turn, which puts its forward on
        // the x axis.
        for (int i = 0; i < 90; i++) Player.Frame();
        Assert.Equal(1f, car.transform.forward.x, 3);
    }

    [Fact]
    public void LookAtHorizontalFacesTheCameraAboutYOnly()
    {
        Camera(new Vector3(10, 5, 0));
        var sign = new GameObject("Sign");
        // The camera sits 10 units along x and 5 up. The sign turns toward x with a level forward,
        // ignoring the height difference.
        sign.AddComponent<LookAtHorizontal>();
        Player.Frame();
        Assert.Equal(1f, sign.transform.forward.x, 3);
        Assert.Equal(0f, sign.transform.forward.y, 3);
    }

    [Fact]
    public void ViewDragMovesTheCameraByTheDraggedWorldDistance()
    {
        var camera = Camera(Vector3.zero);
        camera.AddComponent<ViewDrag>();
        Player.MouseDown(400, 240);
        // The 48-pixel move on x becomes 1 world unit, and the 96-pixel move on y becomes 2.
        Player.MouseMove(448, 144);
        // 48 pixels are one world unit: the view follows the finger, so the camera moves against it.
        Assert.Equal(-1f, camera.transform.position.x, 3);
        Assert.Equal(-2f, camera.transform.position.y, 3);
    }

    [Fact]
    public void MultiresolutionObjectStretchesXByTheScreensAspect()
    {
        Screen.width = 1280;
        Screen.height = 720;
        Camera(Vector3.zero);
        var sprite = new GameObject("Background");
        sprite.transform.localScale = new Vector3(2, 1, 1);
        sprite.transform.localPosition = new Vector3(3, 1, 0);
        sprite.AddComponent<SpriteRenderer>();
        sprite.AddComponent<MultiresolutionObject>();
        Player.Frame();
        // Scale x and position x are multiplied by the same screen-dependent factor, and y is left
        // untouched.
        Assert.Equal(2 * 1.0667f, sprite.transform.localScale.x, 3);
        Assert.Equal(3 * 1.0667f, sprite.transform.localPosition.x, 3);
        Assert.Equal(1f, sprite.transform.localPosition.y);
        // Calling MultiScaleX again applies the factor a second time, so repeated calls compound.
        MultiresolutionObject.MultiScaleX(sprite);
        Assert.Equal(3 * 1.0667f * 1.0667f, sprite.transform.localPosition.x, 2);
    }
}

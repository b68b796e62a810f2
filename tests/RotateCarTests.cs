/*
 * Checks that one second of frames, which is fifty physics steps, turns the car five degrees about
 * the up axis only.
 */
using Xunit;

public class RotateCarTests
{
    [Fact]
    public void EachPhysicsStepTurnsTheCarAboutTheUpAxis()
    {
        var car = ScreenHost.Open("RotateCar", 800, 480);
        Frames.Play(car, "wait:1");
        Assert.Equal(5f, car.transform.eulerAngles.y, 3);
        Assert.Equal(0f, car.transform.eulerAngles.x + car.transform.eulerAngles.z);
    }
}

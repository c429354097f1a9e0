/*
 * Drives both guides through Level and checks the names of the hints on show after each frame. A
 * test builds a level, runs a first frame so the guide's Start can open it, then moves, turns or
 * presses and runs again so that Update can react. Waits are given as the seconds of a frame.
 */
using UnityEngine;
using Xunit;

// One class, so that the tests, which share PlayerPrefs and the frame loop, run one at a time.
public class GuideTests
{
    /// <summary>
    /// xUnit builds the class once per test, so every test starts with no GameMode or isFinish left
    /// by another.
    /// </summary>
    public GuideTests() => PlayerPrefs.DeleteAll();

    [Fact]
    public void UserGuideOpensOnHint0Alone() => Assert.Equal("Hint0", new Level("UserGuide").Run());

    [Fact]
    public void TimedModeShowsNoHint()
    {
        PlayerPrefs.SetString("GameMode", "Timed");
        Assert.Equal("", new Level("UserGuide").Run());
        Assert.Equal("", new Level("UserGuide1").Run());
    }

    [Fact]
    public void DrivingOnXOrYNotZCompletesStep0()
    {
        Level level = new Level("UserGuide");
        level.Run();
        // 0.4 on y and 5 on z leave step 0 open. Another 0.2 brings y to 0.6 and passes it, so z
        // plays no part.
        level.Move(0, 0.4f, 5);
        Assert.Equal("Hint0", level.Run());
        level.Move(0, 0.2f);
        Assert.Equal("Hint1", level.Run());
    }

    [Fact]
    public void TurningCompletesStep2()
    {
        Level level = new Level("UserGuide");
        level.Run();
        level.Guide.GetComponent<UserGuide>().SetIndex(0);
        level.Guide.GetComponent<UserGuide>().SetIndex(1);
        // 20 degrees gives a rotation z of sin(10°), about 0.17, once steps 0 and 1 are done.
        level.Turn(20);
        Assert.Equal("Hint3", level.Run());
    }

    [Fact]
    public void AHintsButtonShowsTheFirstStepNotDone()
    {
        Level level = new Level("UserGuide");
        level.Run();
        UserGuide guide = level.Guide.GetComponent<UserGuide>();
        // Pressing step 1 while step 0 is open still shows Hint0. Pressing 0 then jumps to Hint2,
        // since step 1 is already done.
        guide.SetIndex(1);
        Assert.Equal("Hint0", level.Run());
        guide.SetIndex(0);
        Assert.Equal("Hint2", level.Run());
        for (int i = 6; i > 1; i--)
            guide.SetIndex(i);
        Assert.Equal("", level.Run());
    }

    [Fact]
    public void AGuideFinishedPastStep5StaysHiddenAndLeavesTheJoystickGuidesFlag()
    {
        Level level = new Level("UserGuide");
        level.Run();
        for (int step = 0; step <= 5; step++)
            level.Guide.GetComponent<UserGuide>().SetIndex(step);
        Assert.Equal("Hint6", level.Run());
        Assert.Equal("", new Level("UserGuide").Run());
        Assert.Equal(-1, PlayerPrefs.GetInt("isFinish", -1));
    }

    [Fact]
    public void HideAllGuideObjectHidesEveryHint()
    {
        Level level = new Level("UserGuide");
        level.Run();
        level.Guide.GetComponent<UserGuide>().HideAllGuideObject();
        Assert.Equal("", level.Run());
    }

    [Fact]
    public void DrivingMoreThan1SwapsLeftStickForRight()
    {
        Level level = new Level("UserGuide1");
        Assert.Equal("LeftJoystick", level.Run());
        // A total of 1 on y isn't more than 1, so the left stick stays; 1.5 swaps it.
        level.Move(0, 1);
        Assert.Equal("LeftJoystick", level.Run());
        level.Move(0, 0.5f);
        Assert.Equal("RightJoystick", level.Run());
    }

    private static Level DrivenAndTurned()
    {
        Level level = new Level("UserGuide1");
        level.Run();
        level.Move(2, 0);
        level.Run();
        // The turn comes after the last frame, so the caller's next Run is the first to see it.
        level.Turn(30);
        return level;
    }

    [Fact]
    public void TurningKeepsRightStick3SecondsThenShowsParking()
    {
        Level level = DrivenAndTurned();
        Assert.Equal("RightJoystick", level.Run());
        // The wait starts at the frame that sees the turn: 2 seconds keeps the right stick, and
        // the third second brings the parking hint.
        Assert.Equal("RightJoystick", level.Run(2));
        Assert.Equal("ParkingPlace", level.Run(1));
    }

    [Fact]
    public void ParkingEndsTheJoystickGuideForGood()
    {
        Level level = DrivenAndTurned();
        level.Run();
        Assert.Equal("ParkingPlace", level.Run(3));
        level.Guide.GetComponent<UserGuide1>().SetEnd();
        Assert.Equal("", level.Run());
        // Ending the guide stores isFinish as 1, and the next level opens with nothing on show.
        Assert.Equal(1, PlayerPrefs.GetInt("isFinish", -1));
        Assert.Equal("", new Level("UserGuide1").Run());
    }

    [Fact]
    public void ParkingInsideTheWaitKeepsTheParkingHintHidden()
    {
        Level level = DrivenAndTurned();
        level.Run();
        level.Guide.GetComponent<UserGuide1>().SetEnd();
        // Parked before the 3 seconds pass, the right stick still shows, and when the wait ends no
        // parking hint appears.
        Assert.Equal("RightJoystick", level.Run());
        Assert.Equal("", level.Run(3));
    }
}

/*
 * Plays tutorial levels through scripted taps, drags and waits, and checks the caption that shows
 * the current step, what is on screen and what the step gates allow.
 */
using Xunit;

public class TutorialTests
{
    [Fact]
    public void TheFirstLevelIsPlayedByFollowingItsSteps()
    {
        Play.Level(0);
        Assert.Equal("DEMOLITION", Play.Text("TUTORIAL_CAPTION"));
        Assert.True(Play.Shown("hint_0") && !Play.Shown("hint_1"));
        Play.Run("tap BUTTON_VIEW");
        Assert.Equal("BEAM", Play.Text("TUTORIAL_CAPTION"));
        // While a step is active the view does not lead on to HEIGHT_COMPLETE, unlike a level
        // without steps.
        Assert.False(Play.Shown("HEIGHT_COMPLETE"));
        // The explosion is gated at this step, so beam_05 is still standing.
        Play.Run("tap BUTTON_BOOM");
        Assert.True(Play.Shown("beam_05"));
        Play.Run("tap BUTTON_PAUSE");
        Assert.False(Play.Shown("TUTORIAL_TEXT"));
        Play.Run("tap BUTTON_RESUME", "tap beam_01");
        Assert.Equal("BOMB", Play.Text("TUTORIAL_CAPTION"));
        Play.Run("tap BUTTON_OFF");
        Assert.True(Play.Shown("BOMB_1"));
        Play.Run("tap BOMB_1");
        Assert.Equal("BOOM", Play.Text("TUTORIAL_CAPTION"));
        // The first tap on BUTTON_ON only hides the tutorial text; the second one is needed before
        // the bomb can go off.
        Play.Run("tap BUTTON_ON");
        Assert.False(Play.Shown("TUTORIAL_TEXT"));
        Play.Run("tap BUTTON_ON", "tap BUTTON_BOOM", "wait 5");
        Assert.True(Play.Shown("BUTTON_NEXT"));
        Assert.Equal(2, PlayerProgressDemolition.GetLevelStarCount(0));
    }

    [Fact]
    public void TakingABombOffIsAStep()
    {
        Play.Level(1);
        // Tapping a bomb in the box takes it off the selected beam, and the step stays at BOMB.
        Play.Run("tap beam_00", "tap BOMB_1");
        Assert.False(Play.Shown("beam_00/bomb"));
        Assert.Equal("BOMB", Play.Text("TUTORIAL_CAPTION"));
    }

    [Fact]
    public void NoStepIsADeadEnd()
    {
        Play.Level(0);
        // Back opens the pause menu and resume closes it again without moving the step on.
        Play.Run("back", "tap BUTTON_RESUME");
        Assert.False(Play.Shown("PAUSE"));
        Assert.Equal("DEMOLITION", Play.Text("TUTORIAL_CAPTION"));
        Play.Run("tap BUTTON_VIEW", "tap beam_01", "tap BOMB_2");
        Assert.Equal("BOMB", Play.Text("TUTORIAL_CAPTION"));

        Play.Level(1);
        // Closing the box with back leaves the beam without a bomb and the step unchanged.
        Play.Run("tap beam_00", "back");
        Assert.False(Play.Shown("beam_00/bomb"));
        Assert.Equal("BOMB", Play.Text("TUTORIAL_CAPTION"));

        Play.Level(3);
        // Dragging RULE is needed here to reach BOOM.
        Play.Run("tap beam_04", "tap BOMB_1", "tap BUTTON_ON", "tap beam_04", "drag RULE -64 0");
        Assert.Equal("BOOM", Play.Text("TUTORIAL_CAPTION"));
    }

    [Fact]
    public void ALevelWithoutStepsGatesNothing()
    {
        Play.Level(5);
        Assert.False(Play.Shown("TUTORIAL_TEXT"));
        // With no steps, every gate is open and no tap is waited for.
        Assert.True(Tutorial.CanExplode() && Tutorial.CanSelectBeam() && Tutorial.CanSetOrder() && Tutorial.CanCloseBox(false));
        Assert.False(Tutorial.WaitForClick());
        Play.Run("tap BUTTON_VIEW");
        Assert.True(Play.Shown("HEIGHT_COMPLETE"));
    }
}

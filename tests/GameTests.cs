/*
 * Each test builds a new UnityPlayer, drives it through Command exactly as a typed line would, and
 * then checks the public fields and components that BuildGame wired up. The player's frames are
 * fixed at 1/60 s, so the keys held for N frames give exact distances and meter values. Step's
 * distances follow from the trigger row at x = 3 + 3i and the 2-unit square that Physics checks
 * around each trigger.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's statics are shared by every game.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each job goes through the example's own scenes and frames, with the commands typed at its start.
public class GameTests
{
    // What the meter rises in one frame.
    const float Rise = 1f / 60 / 33;

    /// <summary>
    /// The constructor loads scene 0, and the click's frame then loads scene 1 at its end, so the
    /// game is built and started before this returns.
    /// </summary>
    static UnityPlayer Started()
    {
        UnityPlayer game = new UnityPlayer();
        game.Command("click StartButton");
        return game;
    }

    // Walks right into the next trigger, 3 units on, and does its step.
    static void Step(UnityPlayer game, int walk = 18)
    {
        // Walking covers 1 unit per 6 frames, so 18 frames is 3 units, the gap between triggers.
        // From x = 2.33 after a 14-frame walk, each call lands 0.67 short of the next trigger,
        // which is inside its area.
        game.Command(walk + " RightArrow");
        game.Command("1 Space");
    }

    /// <summary>
    /// BuildGame names each sound's object after its CharacterTriggerScript field. An unknown name
    /// makes Find return null, and the test then throws.
    /// </summary>
    static bool Playing(UnityPlayer game, string sound) =>
        game.objects.Find(o => o.name == sound).GetComponent<AudioSource>().isPlaying;

    [Fact]
    public void StartButtonLoadsTheGame()
    {
        UnityPlayer game = Started();
        Assert.Equal(1, game.scene);
        Assert.True(game.routine.triggerArrays[0].activeSelf);
        Assert.Equal("hint0", game.hintImage.GetComponent<Image>().sprite.name);
        Assert.Equal(0, game.ocdBar.GetComponent<Slider>().value);
    }

    [Fact]
    public void QuitButtonEndsTheProgram()
    {
        // Run stops once Quit has set Application.quitting, so the second line is never read and
        // is left in the reader.
        StringReader input = new StringReader("click QuitButton\n1 UpArrow\n");
        new UnityPlayer().Run(input, TextWriter.Null);
        Assert.Equal("1 UpArrow", input.ReadLine());
    }

    [Fact]
    public void ArrowsWalkAndTurnThePlayer()
    {
        UnityPlayer game = Started();
        Transform body = game.player.transform;
        var animation = game.player.GetComponent<Animator>().parameters;
        // 60 frames is one second, and 10 units in it means 10 units a second.
        game.Command("60 UpArrow");
        Assert.Equal(10, body.position.y, 0.001);
        Assert.Equal(2, animation["Facing"]);
        Assert.Equal(true, animation["Moving"]);
        game.Command("6 DownArrow");
        Assert.Equal(9, body.position.y, 0.001);
        Assert.Equal(3, animation["Facing"]);
        game.Command("6 LeftArrow");
        Assert.Equal(-1, body.position.x, 0.001);
        Assert.Equal(1, animation["Facing"]);
        Assert.Equal(-1, body.localScale.x);
        game.Command("6 RightArrow");
        Assert.Equal(0, body.position.x, 0.001);
        Assert.Equal(1, body.localScale.x);
        // A count with no keys runs one frame with nothing held.
        game.Command("1");
        Assert.Equal(false, animation["Moving"]);
    }

    [Fact]
    public void LeftWinsOverRightAndAVerticalMoveUnmirrors()
    {
        UnityPlayer game = Started();
        Transform body = game.player.transform;
        // The expected position and scale show that with both keys held, only the left one moves
        // the player.
        game.Command("6 LeftArrow RightArrow");
        Assert.Equal(-1, body.position.x, 0.001);
        Assert.Equal(-1, body.localScale.x);
        game.Command("1 DownArrow");
        Assert.Equal(1, body.localScale.x);
    }

    [Fact]
    public void FootstepsPlayWhileAnyArrowIsHeld()
    {
        UnityPlayer game = Started();
        AudioSource walk = game.player.GetComponent<StepSoundHelpScript>().walkSound;
        game.Command("1 RightArrow");
        Assert.True(walk.isPlaying);
        Assert.InRange(walk.volume, 0.4f, 0.5f);
        Assert.InRange(walk.pitch, 0.95f, 1.0f);
        game.Command("1 UpArrow");
        Assert.True(walk.isPlaying);
        game.Command("1");
        Assert.False(walk.isPlaying);
    }

    [Fact]
    public void CameraEasesToCentreThePlayerInItsPlane()
    {
        UnityPlayer game = Started();
        Transform eye = game.mainCamera.transform;
        // 30 frames each way puts the player at (5, 5). After the first 30 frames up, the camera
        // must be partway toward y = 5; after 60 idle frames it must sit within 0.01 of the
        // player.
        game.Command("30 RightArrow");
        game.Command("30 UpArrow");
        Assert.InRange(eye.position.y, 0.5f, 4.5f);
        game.Command("60");
        Assert.Equal(5, eye.position.x, 0.01);
        Assert.Equal(5, eye.position.y, 0.01);
        Assert.Equal(-10, eye.position.z);
    }

    [Fact]
    public void MeterFillsGreenToRedAndSetsTheOcdVolume()
    {
        UnityPlayer game = Started();
        Slider meter = game.ocdBar.GetComponent<Slider>();
        // 990 frames × Rise = 990 / 1980 = 0.5, which is halfway, so the fill is expected midway
        // between green and red.
        game.Command("990");
        Assert.Equal(0.5, meter.value, 0.001);
        Color fill = game.ocdBar.GetComponent<OcdBarColorChange>().Fill.color;
        Assert.Equal(0.5, fill.r, 0.01);
        Assert.Equal(0.5, fill.g, 0.01);
        Assert.Equal(meter.value, game.routine.ocdSound.volume, 0.001);
    }

    [Fact]
    public void SpaceInTheActiveTriggerDoesItsStep()
    {
        UnityPlayer game = Started();
        CharacterTriggerScript routine = game.routine;
        // At x = 0 the first trigger is 3 units off, outside its area, so Space does nothing.
        game.Command("1 Space");
        Assert.True(routine.triggerArrays[0].activeSelf);
        Assert.False(Playing(game, "coffeeMakeSound"));
        // 14 frames reaches x = 2.33, 0.67 from the trigger, which shows the cloud. The next 12
        // frames reach x = 4.33, outside the area.
        game.Command("14 RightArrow");
        Assert.True(routine.cloud.activeSelf);
        game.Command("12 RightArrow");
        Assert.False(routine.cloud.activeSelf);
        game.Command("12 LeftArrow");
        game.Command("1 Space");
        Assert.False(routine.cloud.activeSelf);
        Assert.True(Playing(game, "coffeeMakeSound"));
        Assert.False(routine.triggerArrays[0].activeSelf);
        Assert.True(routine.triggerArrays[1].activeSelf);
        Assert.Equal("hint1", game.hintImage.GetComponent<Image>().sprite.name);
        Step(game);
        Assert.True(routine.cof1.activeSelf);
        Step(game);
        Assert.False(routine.cof1.activeSelf);
        Assert.True(routine.cof2.activeSelf && routine.new1.activeSelf);
        Step(game);
        Assert.Equal("OpenDoor", routine.DoorAnim.lastTrigger);
        Assert.False(routine.doorCollide.activeSelf);
        Step(game);
        Assert.Equal("CloseDoor", routine.DoorAnim.lastTrigger);
        Assert.True(routine.doorCollide.activeSelf);
    }

    [Fact]
    public void StepLowersTheMeterByHalfToNoLessThanZero()
    {
        UnityPlayer game = Started();
        Slider meter = game.ocdBar.GetComponent<Slider>();
        game.Command("14 RightArrow");
        meter.value = 0.8f;
        game.Command("1 Space");
        // 0.8 − 0.5 = 0.3, and the expected value also has one frame's Rise on top.
        Assert.Equal(0.3 + Rise, meter.value, 0.0001);
        game.Command("18 RightArrow");
        meter.value = 0.3f;
        game.Command("1 Space");
        // 0.3 − 0.5 is held at 0 by the Slider, so only the frame's Rise is left.
        Assert.Equal(Rise, meter.value, 0.0001);
    }

    [Fact]
    public void SixteenthStepWins()
    {
        UnityPlayer game = Started();
        // 14 frames reaches the first trigger. This call and the 14 in the loop make 15 steps, and
        // the scene should still be the game.
        Step(game, 14);
        for (int done = 1; done < 15; done++)
        {
            Step(game);
        }
        Assert.Equal(1, game.scene);
        Step(game);
        Assert.Equal(3, game.scene);
    }

    [Fact]
    public void FullMeterLoses()
    {
        UnityPlayer game = Started();
        Slider meter = game.ocdBar.GetComponent<Slider>();
        // 1970 × Rise ≈ 0.995, just short of full.
        game.Command("1970");
        Assert.Equal(1, game.scene);
        // 20 more frames would pass 1; the Slider holds the value at maxValue, and the loss
        // screen, scene 2, loads.
        game.Command("20");
        Assert.Equal(1, meter.value);
        Assert.Equal(2, game.scene);
    }
}

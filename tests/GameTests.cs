// Each test builds its scene with the example's own builders and plays it through input lines.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in is one static world, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    private static string Scene => SceneManager.GetActiveScene().name;

    private static float Alpha(GameObject sprite) => sprite.GetComponent<SpriteRenderer>().color.a;

    /// <summary>
    /// Runs each line in turn and throws away the printed state; the tests read the game's objects
    /// directly instead.
    /// </summary>
    private static void Play(params string[] lines)
    {
        foreach (var line in lines)
            Game.Run(line);
    }

    // Walks to the guitar, picks it up, carries it into its zone and drops it there.
    private static void DeliverGuitar() => Play("20 Horizontal=1", "20", "PickUp", "40 Vertical=1", "20", "PickUp", "1");

    [Fact]
    public void SpaceFadesTheMenuToBlackThenLoadsMainScene()
    {
        Game.Boot(null);
        Game.Run("10");
        Assert.Equal(("MainMenu", 0f), (Scene, Game.menuImage.color.a));
        // The space line is itself one frame. So 13 frames after the press the image is at 0.48
        // and the menu is still up, and 27 frames after it the main scene is active.
        Game.Run("space");
        Game.Run("12");
        Assert.Equal("MainMenu", Scene);
        Assert.Equal(0.48f, Game.menuImage.color.a, 3);
        Game.Run("14");
        Assert.Equal("MainScene", Scene);
    }

    [Fact]
    public void AnAxisRampsTheVelocityToItsMaxAndBackToZero()
    {
        Game.Boot("MainScene");
        var body = Game.player.GetComponent<Rigidbody2D>();
        // At 0.2 per frame, 10 frames give 2, and 30 frames in all would give 6 but are capped at
        // 5. Braking at 0.4 per frame takes 5 down to 3 in 5 frames, then stops at 0 in the next
        // 10 rather than going negative.
        Game.Run("10 Horizontal=1");
        Assert.Equal(2f, body.velocity.x, 3);
        Game.Run("20 Horizontal=1");
        Assert.Equal(5f, body.velocity.x, 3);
        Game.Run("5");
        Assert.Equal(3f, body.velocity.x, 3);
        Game.Run("10");
        Assert.Equal(0f, body.velocity.x);
        Assert.Equal(2.38f, Game.player.transform.position.x, 2);
        // Each axis ramps on its own, so both reach a size of 2 after 10 frames.
        Game.Run("10 Horizontal=-1 Vertical=1");
        Assert.Equal(-2f, body.velocity.x, 3);
        Assert.Equal(2f, body.velocity.y, 3);
    }

    [Fact]
    public void TheCameraKeepsItsStartingOffsetFromThePlayer()
    {
        Game.Boot("MainScene");
        Game.Run("30 Horizontal=1 Vertical=-1");
        // The player starts at the origin and the camera at z = -10, so the offset must stay
        // exactly (0, 0, -10).
        var offset = Game.mainCamera.transform.position - Game.player.transform.position;
        Assert.NotEqual(0f, Game.player.transform.position.x);
        Assert.Equal((0f, 0f, -10f), (offset.x, offset.y, offset.z));
    }

    [Fact]
    public void PickUpTakesTheItemInRangeAndDropsItAgain()
    {
        Game.Boot("MainScene");
        var guitar = Game.items[0];
        // The guitar is 2 units away, beyond the pickup range of 1, so this press picks up
        // nothing.
        Game.Run("PickUp");
        Assert.False(Game.player.HasCollectable);
        Game.Run("20 Horizontal=1");
        Game.Run("20");
        Game.Run("PickUp");
        Assert.Same(Game.player.collectableSlot, guitar.transform.parent);
        Assert.False(guitar.GetComponent<Rigidbody2D>().simulated);
        Game.Run("30 Vertical=1");
        Assert.Equal(Game.player.transform.position.y, guitar.transform.position.y, 3);
        Game.Run("PickUp");
        Assert.Null(guitar.transform.parent);
        Assert.True(guitar.GetComponent<Rigidbody2D>().simulated);
        Assert.False(Game.player.HasCollectable);
    }

    [Fact]
    public void AnItemDroppedInItsZoneIsDelivered()
    {
        Game.Boot("MainScene");
        DeliverGuitar();
        Assert.Equal(1, Game.player.numItemsCollected);
        Assert.False(Game.items[0].gameObject.activeSelf);
        Assert.True(Game.zones[0].targetSprite.activeSelf);
    }

    [Fact]
    public void TheWrongItemOrThePlayerInAZoneChangesNothing()
    {
        Game.Boot("MainScene");
        // The drum is carried from x = -2 up to its zone, then right toward the guitar zone at x =
        // 2 and dropped there. Its resting x of 1.38 shows it was let go near the wrong zone and
        // stayed undelivered.
        Play("20 Horizontal=-1", "20", "PickUp", "40 Vertical=1", "20", "40 Horizontal=1", "20", "PickUp", "1");
        Assert.Equal(1.38f, Game.items[1].transform.position.x, 2);
        Assert.Equal(0, Game.player.numItemsCollected);
        Assert.True(Game.items[1].gameObject.activeSelf);
        Assert.False(Game.zones[0].targetSprite.activeSelf);
    }

    [Fact]
    public void EachDeliveryFadesTheBackground()
    {
        Game.Boot("MainScene");
        DeliverGuitar();
        Game.Run("30");
        // Precision 2 rounds both values, so with 1 - 1/9 ≈ 0.889 any alpha from 0.885 to 0.895
        // passes.
        Assert.Equal(1 - 1 / 9f, Game.background.color.a, 2);
    }

    [Fact]
    public void InstrumentsJoinAsItemsAreCollected()
    {
        Game.Boot("MainScene");
        Game.Run("1");
        Assert.Equal(new[] { false, true, true, true, true }, Game.instruments.Select(s => s.mute));
        // Only two items exist, so the count is set directly to reach four collected.
        Game.player.numItemsCollected = 4;
        Game.Run("1");
        Assert.Equal(new[] { false, false, false, true, true }, Game.instruments.Select(s => s.mute));
    }

    [Fact]
    public void TheTeleporterFadesMovesAndSwitchesCameras()
    {
        Game.Boot("MainScene");
        Game.Run("40 Vertical=-1");
        // Walking down for 40 frames brings the player onto the portal; 10 frames later the fade
        // is partway and the main camera is still on.
        Game.Run("10");
        Assert.InRange(Game.fadeImage.color.a, 0.5f, 0.9f);
        Assert.True(Game.mainCamera.enabled);
        Game.Run("3");
        Assert.Equal((30f, 0f), (Game.player.transform.position.x, Game.player.transform.position.y));
        Assert.Equal((false, true), (Game.mainCamera.enabled, Game.secondCamera.enabled));
        // The second camera has no SimpleBlit, so the screen shows its background unchanged.
        Assert.Equal(Game.secondCamera.backgroundColor, Camera.screen);
        Game.Run("10");
        Assert.InRange(Game.fadeImage.color.a, 0, 0.1f);
    }

    [Fact]
    public void TheDogWalksToThePlayerClimbsAndTheScreenDarkens()
    {
        Game.Boot("Ending");
        var dog = Game.dog;
        // 100 frames are 2 s, and at speed 2 the dog goes from x = 8 to 4.
        Game.Run("100");
        Assert.Equal(4f, dog.transform.position.x, 2);
        Assert.Equal((0f, 0f), (dog.transform.position.y, Alpha(dog.dogBack)));
        Game.Run("100");
        Assert.InRange(dog.transform.position.x, 2.46f, 2.5f);
        Assert.InRange(dog.transform.position.y, 0.15f, 0.19f);
        Assert.Equal((1f, 1f, 0f), (Alpha(dog.heart), Alpha(dog.dogWalk), Alpha(dog.black)));
        Game.Run("300");
        Assert.Equal(1f, Alpha(dog.black), 2);
    }

    [Fact]
    public void TheEndingReturnsToTheMenuAfter25Seconds()
    {
        Game.Boot("Ending");
        // 1245 frames are 24.9 s and 10 more make 25.1 s, so the 25 s mark falls between the two
        // checks.
        Game.Run("1245");
        Assert.Equal("Ending", Scene);
        Game.Run("10");
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void TheMainCameraIsDrawnThroughTheTransitionMaterial()
    {
        Game.Boot("MainScene");
        Game.Run("1");
        // The expected colour is the background halved channel by channel by the grey material.
        // Halving a float is exact, so Assert.Equal compares without tolerance.
        Assert.Equal(new Color(0.1f, 0.2f, 0.4f, 1), Camera.screen);
        // With no material, the screen must be the camera's plain background.
        Game.mainCamera.GetComponent<SimpleBlit>().TransitionMaterial = null;
        Game.Run("1");
        Assert.Equal(Game.mainCamera.backgroundColor, Camera.screen);
    }
}

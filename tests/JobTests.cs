/*
 * Plays each job of the game through the example's scenes and line form, where a leading number is
 * a count of frames, each 0.02 s of game time at time scale 1. Each test then checks positions,
 * texts, sprites, fills and clones. Collide, enter and exit lines play no frame, and a Destroy or
 * a scene load lands only at the end of a frame. So where a check needs one of these to have
 * landed, a frame is played first.
 */
using UnityEngine;
using UnityEngine.AI;
using Xunit;

// One test a job of the game, played from the example's scenes.
public class JobTests
{
    [Fact]
    public void SubmitOnTheTitleScreenLoadsTheCutscene()
    {
        Play.Scene("Main_Menu");
        // Five frames with no button leave the title screen in place. The one-frame Submit line
        // then loads the cutscene, which the engine opens at the end of that frame.
        Play.Line("5");
        Assert.Equal("Main_Menu", Play.Active);
        Play.Line("Submit");
        Assert.Equal("Cutscene", Play.Active);
    }

    [Fact]
    public void CutsceneShowsItsCaptionsThenDropsThePlayerIntoTheArena()
    {
        Play.Scene("Cutscene");
        Transform camera = Play.Find("Main Camera").transform;
        Transform player = Play.Find("Player").transform;
        // The frames add up to 1, 61, 381, 681 and 951, that is 0.02, 1.22, 7.62, 13.62 and 19.02
        // s of game time, for the four captions and the load.
        Play.Line("1");
        Assert.Equal("A ye old, old time ago in a land fareth away", Play.Text("SceneText"));
        Play.Line("60");
        Assert.Equal("All was well in the place where people live", Play.Text("SceneText"));
        Play.Line("320");
        Assert.Equal("A nefarious necromancer threatened the sanctity of the land", Play.Text("SceneText"));
        Play.Line("300");
        Assert.Equal("All seemed lost, until...", Play.Text("SceneText"));
        Play.Line("270");
        Assert.Equal("Test_Area", Play.Active);
        Assert.Equal(0.25f, player.position.y);
        Assert.NotEqual(0f, camera.rotation.x);
    }

    [Fact]
    public void CameraKeepsItsOffsetAboveThePlayer()
    {
        Play.Scene("Test_Area");
        Play.Line("1");
        Play.Near(0, 29.34f, -15, Play.At("Main Camera") - Play.At("Player"));
        Play.Line("20 Horizontal=1, Vertical=-1");
        Play.Near(0, 29.34f, -15, Play.At("Main Camera") - Play.At("Player"));
    }

    [Fact]
    public void PlayerWalksDashesAndIsSlowedByWebs()
    {
        Play.Scene("Test_Area");
        Play.Line("10 Horizontal=1");
        // Ten frames at movSpeed 10 give 10 × 0.02 × 10 = 2 units along x. With Dash held, the
        // next ten frames cover 6 units along z instead of 2.
        Play.Near(2, 0.66f, 0, Play.At("Player"));
        Play.Line("10 Vertical=1, Dash=1");
        Play.Near(2, 0.66f, 6, Play.At("Player"));
        Play.Line("enter Player, Web");
        Play.Line("10 Horizontal=-1");
        // Inside the web the same ten frames cover 1 unit, half a walk. After exit they cover 2
        // again, from x 1 to -1.
        Play.Near(1, 0.66f, 6, Play.At("Player"));
        Play.Line("exit Player, Web");
        Play.Line("10 Horizontal=-1");
        Play.Near(-1, 0.66f, 6, Play.At("Player"));
    }

    [Fact]
    public void StickAimsTheWizardAndFiresBulletsAlongHisFacing()
    {
        Play.Scene("Test_Area");
        Animator anim = Play.Find("WizardWithAnimations").GetComponent<Animator>();
        Play.Line("20");
        Play.Line("Joystick X=1");
        // After 20 idle frames, one frame of stick right fires a bullet at 50 units a second along
        // +x, and six more frames fire a second one.
        Play.Near(50, 0, 0, Play.Clones("Bullet")[0].GetComponent<Rigidbody>().velocity);
        Assert.True(anim.GetBool("RaiseArms"));
        Play.Line("6 Joystick X=1");
        Assert.Equal(2, Play.Clones("Bullet").Length);

        // Straight ahead along +z is a facing too.
        Play.Line("6 Joystick Y=1");
        Play.Near(0, 0, 1, Play.Find("Player").transform.forward);
        Play.Near(0, 0, 50, Play.Clones("Bullet")[2].GetComponent<Rigidbody>().velocity);

        Play.Line("1");
        Assert.True(anim.GetBool("LowerArms"));
        Assert.False(anim.GetBool("RaiseArms"));
        // A hundred frames, 2 s of game time, later every bullet clone is gone.
        Play.Line("100");
        Assert.Empty(Play.Clones("Bullet"));
    }

    [Fact]
    public void SpellsCycleAndCastIcePoisonAndTheGrowingBlast()
    {
        Play.Scene("Test_Area");
        Play.Line("1");
        Assert.Equal("runeSelected", Play.Sprite("IceSelected"));
        Play.Line("Special Ability");
        Assert.Single(Play.Clones("Ice Bullet"));
        Play.Line("1");
        Assert.Equal(0.02f, Play.Fill("IceRune"), 0.001f);

        // The button is down only on the first of the two frames, since Press marks it down for
        // the next frame alone, so the selection moves by one rune.
        Play.Line("2 Switch Ability");
        Assert.Equal("runeNS", Play.Sprite("IceSelected"));
        Assert.Equal("runeSelected", Play.Sprite("PoisonSelected"));
        Play.Line("Special Ability");
        Assert.Single(Play.Clones("Poison Bullet"));

        Play.Line("2 Switch Ability");
        Assert.Equal("runeSelected", Play.Sprite("FireSelected"));
        Play.Line("Special Ability");
        GameObject blast = Play.Clones("AOE")[0];
        Play.Near(0, 0.66f, 0, blast.transform.position);
        // The blast, which appeared at the player, reaches a scale of 60.5 after 119 more frames
        // and is gone one frame after that.
        Play.Line("119");
        Assert.Equal(60.5f, blast.transform.localScale.x, 0.01f);
        Play.Line("1");
        Assert.Empty(Play.Clones("AOE"));
        Assert.Equal(1f, Play.Fill("IceRune"));

        Play.Line("2 Switch Ability");
        Assert.Equal("runeSelected", Play.Sprite("IceSelected"));
        Assert.Equal("runeNS", Play.Sprite("FireSelected"));
    }

    [Fact]
    public void HitsLowerTheHealthBarAndDeathShowsTheMenu()
    {
        Play.Scene("Test_Area");
        Play.Line("1");
        // Within two frames the bar falls by 0.15, matching the Minotaur's dmg of 15 in Scenes.
        Play.Spawn("Minotaur", 0, 5);
        Play.Line("2");
        Assert.Equal(0.85f, Play.Fill("HealthBar"), 0.001f);
        for (int i = 0; i < 9; i++)
        {
            Play.Line("collide Player, Mage Bullet");
        }
        // Collide lines run no frames, so the death menu is still inactive, and Find skips it,
        // until the next frame.
        Assert.Null(Play.Find("DeathMenu"));
        Play.Line("1");
        Assert.Equal(0f, Play.Fill("HealthBar"));
        Assert.NotNull(Play.Find("DeathMenu"));
    }

    [Fact]
    public void DeathMenuStopsTimeAndGoesToTheMainMenu()
    {
        Play.Scene("Test_Area");
        Play.Line("1");
        Play.Die();
        // With time scale 0 the engine skips FixedUpdate and the physics step, and Update gets a
        // deltaTime of 0.
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal("ButtonRestartSelected", Play.Sprite("DeathRestartB"));
        Play.Line("13");
        Play.Line("Vertical=-1");
        Play.Line("1");
        Assert.Equal("ButtonRestart", Play.Sprite("DeathRestartB"));
        Assert.Equal("ButtonMainMenuSelected", Play.Sprite("DeathMainMenuB"));
        Play.Line("Submit");
        Assert.Equal("Main_Menu", Play.Active);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void PauseMenuStopsTimeOpensOptionsAndResumes()
    {
        Play.Scene("Test_Area");
        Play.Line("20");
        Play.Line("2 Pause");
        Assert.NotNull(Play.Find("Pause"));
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal("ButtonResumeSelected", Play.Sprite("ResumeB"));
        // Each 13-frame hold of Vertical=-1 moves the highlight one button down, so two holds go
        // from Resume to Options.
        Play.Line("13 Vertical=-1");
        Play.Line("13 Vertical=-1");
        Play.Line("1");
        Assert.Equal("ButtonOptionsSelected", Play.Sprite("OptionsB"));
        Play.Line("Submit");
        Play.Line("1");
        Assert.NotNull(Play.Find("Options"));
        Assert.Null(Play.Find("MainUI"));
        Play.Line("Submit");
        Play.Line("1");
        Assert.Null(Play.Find("Options"));
        Assert.NotNull(Play.Find("MainUI"));
        Play.Line("Pause");
        Assert.Null(Play.Find("Pause"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void CreditsScrollWrapAndStartOverWhenLeft()
    {
        Play.Scene("Test_Area");
        Play.Line("20");
        Play.Line("2 Pause");
        for (int i = 0; i < 4; i++)
        {
            Play.Line("13 Vertical=-1");
        }
        Play.Line("Submit");
        Play.Line("2");
        GameObject credits = Play.Find("CreditText");
        // Two frames after Submit the credits stand at -10. The 909 frames that follow raise them
        // to 1808, which is 2 units a frame: 1818 / 909.
        Assert.Equal(-10f, credits.transform.position.y);
        Play.Line("909");
        Assert.Equal(1808f, credits.transform.position.y);
        Play.Line("1");
        // One more frame wraps them to -10, and ten frames at 2 units a frame bring them to 10.
        Assert.Equal(-10f, credits.transform.position.y);
        Play.Line("10");
        Assert.Equal(10f, credits.transform.position.y);
        Play.Line("Submit");
        Play.Line("1");
        Assert.False(credits.activeSelf);
        Assert.Equal(-10f, credits.transform.position.y);
    }

    [Fact]
    public void RoundEndsWhenItsEnemiesAreDeadAndTheNextComesAfterABreak()
    {
        Play.Scene("Test_Area");
        Play.Line("1");
        Assert.Equal("Round: 1", Play.Text("RoundText"));
        Assert.Equal("Round: 1", Play.Text("RoundTextLarge"));
        // After 110 frames, 2.2 s, the large round text is blank. The first Skeleton appears
        // between frame 246 and frame 256.
        Play.Line("110");
        Assert.Equal(" ", Play.Text("RoundTextLarge"));
        Play.Line("135");
        Assert.Empty(Play.Clones("Skeleton"));
        Play.Line("10");
        Assert.Single(Play.Clones("Skeleton"));

        // A hit and a stray web before the round ends let the checks below show that both are
        // undone: full health and no web clones.
        Play.Line("collide Player, Mage Bullet");
        Object.Instantiate(Play.Find("Web"), new Vector3(5, 0.5f, 5), Quaternion.identity);
        while (Play.Text("RoundText") == "Round: 1")
        {
            Play.KillAll();
            Play.Line("1");
        }
        Assert.Equal("Round: 2", Play.Text("RoundTextLarge"));
        Assert.Empty(Play.Clones("Web"));
        Play.Line("1");
        Assert.Equal(1f, Play.Fill("HealthBar"));

        // Ten seconds of break, then one batch every five.
        Assert.InRange(Play.FramesUntilSpawn(), 498, 502);
        for (int i = 0; i < 3; i++)
        {
            Assert.InRange(Play.FramesUntilSpawn(), 249, 251);
        }
    }

    [Fact]
    public void EnemiesChaseThePlayerAndHitOnceASecond()
    {
        Play.Scene("Test_Area");
        Play.Line("260");
        GameObject skeleton = Play.Clones("Skeleton")[0];
        Assert.InRange(skeleton.GetComponent<NavMeshAgent>().avoidancePriority, 1, 9);
        while (Play.Fill("HealthBar") == 1f)
        {
            Play.Line("1");
        }
        // The first hit lands between 3 units from the player, the agent's stopping distance, and
        // 5.5. A Skeleton's dmg of 5 lowers the bar by 0.05.
        Assert.InRange((skeleton.transform.position - Play.At("Player")).magnitude, 3f, 5.5f);
        Assert.Equal(0.95f, Play.Fill("HealthBar"), 0.001f);
        // 45 frames, 0.9 s, bring no second hit; ten more, 1.1 s in all, do.
        Play.Line("45");
        Assert.Equal(0.95f, Play.Fill("HealthBar"), 0.001f);
        Play.Line("10");
        Assert.Equal(0.9f, Play.Fill("HealthBar"), 0.001f);
    }

    [Fact]
    public void MinotaurHitKnocksThePlayerBackAlongHisWalk()
    {
        Play.Scene("Test_Area");
        Play.Line("10 Horizontal=1");
        Play.Spawn("Minotaur", 2, 5);
        // One more walking frame puts the player at x 2.2, at 0.2 units a frame. Within 30 frames
        // the hit throws him 9 units back along -x, against his walk, and he stays there.
        Play.Line("1 Horizontal=1");
        Play.Near(2.2f, 0.66f, 0, Play.At("Player"));
        Play.Line("30");
        Play.Near(2.2f - 9, 0.66f, 0, Play.At("Player"));
        Play.Line("1");
        Play.Near(2.2f - 9, 0.66f, 0, Play.At("Player"));
    }

    [Fact]
    public void EnemiesTakeDamageFromEachSpellAndSpidersLeaveWebs()
    {
        Play.Scene("Test_Area");
        Play.Line("1");
        EnemyBehavior skeleton = Play.Spawn("Skeleton", 0, 20).GetComponent<EnemyBehavior>();
        Play.Line("1");
        // A Bullet takes 10 of the Skeleton's 30 health at once, with no frame played. The Ice
        // Bullet takes 10 more and halves its speed from 3.5 to 1.75.
        Play.Line("collide Skeleton(Clone), Bullet");
        Assert.Equal(20f, skeleton.health);
        Play.Line("collide Skeleton(Clone), Ice Bullet");
        Play.Line("1");
        Assert.Equal(10f, skeleton.health);
        Assert.Equal(1.75f, skeleton.GetComponent<NavMeshAgent>().speed);

        // print writes to Console.Out, so swapping the writer catches the poison message, and it
        // is restored before asserting.
        System.IO.TextWriter shown = System.Console.Out;
        System.IO.StringWriter output = new System.IO.StringWriter();
        System.Console.SetOut(output);
        Play.Line("collide Skeleton(Clone), Poison Bullet");
        Play.Line("1");
        System.Console.SetOut(shown);
        Assert.Contains("Poison Applied", output.ToString());
        // One frame of poison takes 0.2 health.
        Assert.Equal(9.8f, skeleton.health, 0.001f);

        // A spider beside the player stands still, so its web lies where it fell.
        Play.Spawn("Spider", 0, 3);
        Play.Line("1");
        Play.Line("collide Spider(Clone), AOE");
        Play.Line("1");
        Assert.Empty(Play.Clones("Spider"));
        Play.Near(0, 0.5f, 3, Play.Clones("Web")[0].transform.position);
    }

    [Fact]
    public void MagesInRangeTurnToThePlayerAndShootEveryTwoSeconds()
    {
        Play.Scene("Test_Area");
        Play.Line("1");
        Play.Spawn("Mage", 0, -80);
        GameObject mage = Play.Spawn("Mage", 0, 30);
        // The Mage at -80 does not shoot in these frames. The one at 30 first shoots between frame
        // 100 and frame 110, facing -z toward the player at the origin, and its bullet moves at 50
        // units a second.
        Play.Line("100");
        Assert.Empty(Play.Clones("Mage Bullet"));
        Play.Line("10");
        Play.Near(0, 0, -1, mage.transform.forward);
        Play.Near(0, 0, -50, Play.Clones("Mage Bullet")[0].GetComponent<Rigidbody>().velocity);
        Play.Line("100");
        Assert.Equal(2, Play.Clones("Mage Bullet").Length);
    }

    [Fact]
    public void BulletsGoWhenTheyHitAnythingButAProjectile()
    {
        Play.Scene("Test_Area");
        Play.Line("20");
        Play.Line("Joystick X=1");
        // The GameObject constructor adds the Shield to the scene directly, and its Projectile tag
        // lets bullets that hit it stay.
        new GameObject("Shield") { tag = "Projectile" };
        Play.Line("collide Bullet(Clone), Shield");
        Play.Line("collide Mage Bullet, Shield");
        // Destroy lands at the end of a frame, so a frame is played before either bullet is
        // checked.
        Play.Line("1");
        Assert.Single(Play.Clones("Bullet"));
        Assert.NotNull(Play.Find("Mage Bullet"));
        Play.Line("collide Bullet(Clone), Skeleton");
        Play.Line("collide Mage Bullet, Player");
        Play.Line("1");
        Assert.Empty(Play.Clones("Bullet"));
        Assert.Null(Play.Find("Mage Bullet"));
    }
}

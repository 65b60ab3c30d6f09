/*
 * Checks the timing and wrap-around rules that the game leans on, driving scenes through Play's
 * helpers and reading the results from UI, clones and components. Each test opens its scene with
 * Play.Scene, which resets the time scale, the quit flag and held input, so tests start alike even
 * though they share static state. Input lines are fed one at a time, in order, and assertions read
 * the state right after.
 */
using UnityEngine;
using UnityEngine.AI;
using Xunit;

// The rules that the jobs rest on: cooldowns, effects that end, round wrap and menu wrap.
public class RuleTests
{
    [Fact]
    public void SpellsWaitForTheirCooldowns()
    {
        Play.Scene("Test_Area");
        Play.Line("1");
        Play.Line("50 Special Ability");
        // A second Ice Bullet appears on the next cast, so the ice spell's cooldown has already
        // run out by then.
        Assert.Single(Play.Clones("Ice Bullet"));
        Play.Line("2 Special Ability");
        Assert.Equal(2, Play.Clones("Ice Bullet").Length);

        // Two switches select the fire rune, whose first cast is blocked along with the cast after
        // 200 more steps; the rune shows only 0.4 full, and the AOE appears only after a further
        // 300.
        Play.Line("2 Switch Ability");
        Play.Line("2 Switch Ability");
        Play.Line("Special Ability");
        Play.Line("200");
        Play.Line("Special Ability");
        Assert.Empty(Play.Clones("AOE"));
        Assert.Equal(0.4f, Play.Fill("FireRune"), 0.01f);
        Play.Line("300");
        Play.Line("Special Ability");
        Assert.Single(Play.Clones("AOE"));
    }

    [Fact]
    public void SlowAndPoisonEndAfterFiveSeconds()
    {
        Play.Scene("Test_Area");
        Play.Line("1");
        GameObject skeleton = Play.Spawn("Skeleton", 0, 40);
        Play.Line("1");
        // Ice halves the agent speed from 3.5 to 1.75; after the 260 line both effects are over,
        // so the speed is back and health holds still over the next 10 steps, meaning poison no
        // longer ticks.
        Play.Line("collide Skeleton(Clone), Ice Bullet");
        Play.Line("collide Skeleton(Clone), Poison Bullet");
        Play.Line("1");
        Assert.Equal(1.75f, skeleton.GetComponent<NavMeshAgent>().speed);
        Play.Line("260");
        Assert.Equal(3.5f, skeleton.GetComponent<NavMeshAgent>().speed);
        float health = skeleton.GetComponent<EnemyBehavior>().health;
        Assert.InRange(health, 0.1f, 0.3f);
        Play.Line("10");
        Assert.Equal(health, skeleton.GetComponent<EnemyBehavior>().health);
    }

    [Fact]
    public void AfterTheFifthRoundCountsStartOverWithStrongerEnemies()
    {
        Play.Scene("Test_Area");
        GameObject skeleton = Play.Find("Skeleton");
        int spawned = 0;
        // Waves are killed as they appear so each round ends; rounds one to five spawn 5, 25, 39,
        // 55 and 87, then round six spawns 5 again, while the Skeleton template carries raised
        // speed, health and damage into its later copies.
        while (Play.Text("RoundText") != "Round: 6")
        {
            spawned += Play.KillAll();
            Play.Line("1");
        }
        Assert.Equal(5 + 25 + 39 + 55 + 87, spawned);
        Assert.Equal(3.85f, skeleton.GetComponent<NavMeshAgent>().speed, 0.001f);
        Assert.Equal(33f, skeleton.GetComponent<EnemyBehavior>().health, 0.001f);
        Assert.Equal(5.25f, skeleton.GetComponent<EnemyNavigation>().dmg, 0.001f);

        spawned = 0;
        while (Play.Text("RoundText") != "Round: 7")
        {
            spawned += Play.KillAll();
            Play.Line("1");
        }
        Assert.Equal(5, spawned);
    }

    [Fact]
    public void MenusWrapFromTopToBottomAndBack()
    {
        Play.Scene("Test_Area");
        Play.Line("1");
        // On the death menu, moving up wraps to Exit and moving down wraps back to Restart; Submit
        // on Restart reloads Test_Area with the time scale at 1.
        Play.Die();
        Play.Line("13");
        Play.Line("Vertical=1");
        Play.Line("1");
        Play.Line("1");
        Assert.Equal("ButtonExitSelected", Play.Sprite("DeathExitB"));
        Play.Line("13");
        Play.Line("Vertical=-1");
        Play.Line("1");
        Play.Line("1");
        Assert.Equal("ButtonRestartSelected", Play.Sprite("DeathRestartB"));
        Play.Line("Submit");
        Assert.Equal("Test_Area", Play.Active);
        Assert.Equal(1f, Time.timeScale);

        // The pause menu wraps the same way, and Submit on Exit sets Engine.quit.
        Play.Line("20");
        Play.Line("2 Pause");
        Play.Line("13 Vertical=1");
        Play.Line("2");
        Assert.Equal("ButtonExitSelected", Play.Sprite("ExitB"));
        Play.Line("Submit");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void SubmitSkipsTheCutscene()
    {
        Play.Scene("Cutscene");
        Play.Line("300");
        Play.Line("Submit");
        Assert.Equal("Test_Area", Play.Active);
    }
}

using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The stand-in's world is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the example's scenes through the stand-in's loop, a line of input at a time, as the program does.</summary>
static class Play
{
    public static void Scene(string name)
    {
        Time.timeScale = 1;
        Engine.quit = false;
        Input.Release();
        Scenes.Register();
        Engine.Open(name);
    }

    public static void Line(string line) => Program.Run(line);

    public static string Active => SceneManager.GetActiveScene().name;
    public static GameObject Find(string name) => GameObject.Find(name);
    public static Vector3 At(string name) => Find(name).transform.position;
    public static string Text(string name) => Find(name).GetComponent<Text>().text;
    public static string Sprite(string name) => Find(name).GetComponent<Image>().sprite.name;
    public static float Fill(string name) => Find(name).GetComponent<Image>().fillAmount;

    public static GameObject[] Clones(string name)
    {
        return SceneManager.GetActiveScene().GetRootGameObjects().Where(o => o.activeSelf && o.name == name + "(Clone)").ToArray();
    }

    // Places an enemy as EnemySpawning does: a copy of the template, sent after the player.
    public static GameObject Spawn(string kind, float x, float z)
    {
        GameObject enemy = Object.Instantiate(Find(kind), new Vector3(x, 0.66f, z), Quaternion.identity);
        enemy.GetComponent<EnemyNavigation>().goal = Find("Player").transform;
        enemy.GetComponent<NavMeshAgent>().enabled = true;
        return enemy;
    }

    // Drops every spawned enemy still standing to 0 health; returns how many there were.
    public static int KillAll()
    {
        EnemyBehavior[] alive = SceneManager.GetActiveScene().GetRootGameObjects()
            .Where(o => o.name.EndsWith("(Clone)") && o.GetComponent<EnemyBehavior>() != null)
            .Select(o => o.GetComponent<EnemyBehavior>()).Where(e => e.health > 0).ToArray();
        foreach (EnemyBehavior enemy in alive)
        {
            enemy.health = 0;
        }
        return alive.Length;
    }

    // Plays frames, killing enemies as they come, until some appear; returns the frames played.
    public static int FramesUntilSpawn()
    {
        int frames = 0;
        do
        {
            Line("1");
            frames++;
        }
        while (KillAll() == 0);
        return frames;
    }

    // Ten mage bullet hits in one step: health reaches 0.
    public static void Die()
    {
        for (int i = 0; i < 10; i++)
        {
            Line("collide Player, Mage Bullet");
        }
        Line("1");
    }

    public static void Near(float x, float y, float z, Vector3 actual)
    {
        Assert.Equal(x, actual.x, 0.01f);
        Assert.Equal(y, actual.y, 0.01f);
        Assert.Equal(z, actual.z, 0.01f);
    }
}

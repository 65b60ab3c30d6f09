// The three scenes that the scripts load by name, laid out in code as the Unity editor would hold
// them: objects, components and the scripts' public fields. Sprites are blank placeholders.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public static class Scenes
{
    public static void Register()
    {
        // Each build runs only when Engine.Open loads that name. Open first clears the previous
        // scene's objects, Invokes, destroys and started scripts.
        Add("Main_Menu", MainMenu);
        Add("Cutscene", Cutscene);
        Add("Test_Area", TestArea);
    }

    static void Add(string name, Action build)
    {
        Engine.RegisterScene(name, () =>
        {
            // The printed line shows each load in the output, including loads that a script asks
            // for through SceneManager.LoadScene.
            Console.WriteLine("scene " + name);
            build();
        });
    }

    static void MainMenu()
    {
        Make("Title").AddComponent<StartGame>();
    }

    static void Cutscene()
    {
        CutScene1 cutscene = Make("Main Camera", 0, 5, -25).AddComponent<CutScene1>();
        cutscene.scenetext = Make("SceneText").AddComponent<Text>();
        Make("Player", 0, 65, 60);
    }

    static void TestArea()
    {
        GameObject player = Make("Player", 0, 0.66f, 0, "Player");
        PlayerController controller = player.AddComponent<PlayerController>();
        player.AddComponent<CharacterController>();
        PlayerHealth health = player.AddComponent<PlayerHealth>();
        controller.movSpeed = 10;
        controller.rotSpeed = 100;
        controller.iceRune = UI("IceRune");
        controller.poisonRune = UI("PoisonRune");
        controller.fireRune = UI("FireRune");
        // Both spawn points are the player's own transform, so shots and the blast start at his
        // position, as the test that finds the AOE at (0, 0.66, 0) expects.
        controller.bulletSpawn = player.transform;
        controller.aoeSpawn = player.transform;
        // Wire fills only Sprite fields and GameObject fields whose names end in B, so the rune
        // Image fields set above are left alone.
        Wire(controller, "");
        UI("IceSelected");
        UI("PoisonSelected");
        UI("FireSelected");
        Make("WizardWithAnimations").AddComponent<Animator>();
        health.healthbar = UI("HealthBar");

        Make("Main Camera", 0, 20, -15).AddComponent<CompleteCameraController>().player = player;

        controller.bulletPrefab = Projectile<NormalFire>("Bullet");
        controller.icePrefab = Projectile<NormalFire>("Ice Bullet");
        controller.poisonPrefab = Projectile<NormalFire>("Poison Bullet");
        controller.aoePrefab = Projectile<NormalFire>("AOE");
        // Prefabs are active scene objects, so the engine starts and updates their scripts and
        // GameObject.Find returns them. This lets tests collide the Mage Bullet prefab itself.
        GameObject mageBullet = Projectile<MageBulletBehavior>("Mage Bullet");
        GameObject web = Make("Web", 0, -100, 0, "Web");

        EnemySpawning spawning = Make("Enemy").AddComponent<EnemySpawning>();
        spawning.spawn_window = Make("SpawnWindow", -30, 0.66f, 30).transform;
        spawning.spawn_archway = Make("SpawnArchway", 0, 0.66f, 40).transform;
        spawning.spawn_portal = Make("SpawnPortal", 30, 0.66f, 30).transform;
        spawning.skeleton = Enemy("Skeleton", 3.5f, 5, 30);
        spawning.spider = Enemy("Spider", 5, 3, 20);
        spawning.minotaur = Enemy("Minotaur", 3, 15, 100);
        spawning.mage = Enemy("Mage", 2.5f, 2, 40);
        spawning.spider.GetComponent<EnemyBehavior>().web = web;
        spawning.mage.GetComponent<EnemyBehavior>().mageBullets = mageBullet;
        // Instantiate remaps fields that point at the original or its components, so each Mage
        // clone's spawn point becomes its own transform.
        spawning.mage.GetComponent<EnemyBehavior>().mageBulletSpawn = spawning.mage.transform;
        spawning.goalObject = player;
        spawning.roundText = Make("RoundText").AddComponent<Text>();
        spawning.roundTextLarge = Make("RoundTextLarge").AddComponent<Text>();

        // The pause menu hides itself in Start; its panels show while it draws them. Without a
        // hierarchy the credits panel is the scrolling text itself.
        GameObject pauseMenu = Make("Pause");
        PauseMenu pause = pauseMenu.AddComponent<PauseMenu>();
        pause.Pause = pauseMenu;
        pause.MainUI = Panel("MainUI");
        pause.Options = Panel("Options");
        pause.Controls = Panel("Controls");
        // Panel leaves it inactive, so CreditScroll's Start waits until the panel is first shown,
        // because the engine only starts scripts that are active and enabled.
        pause.Credits = Panel("CreditText");
        pause.Credits.AddComponent<CreditScroll>();
        Wire(pause, "");
        controller.pause = pauseMenu;

        GameObject deathMenu = Make("DeathMenu");
        DeathMenu death = deathMenu.AddComponent<DeathMenu>();
        death.Menu = deathMenu;
        // The Death prefix keeps the death menu's button objects apart from the pause menu's,
        // since Find returns the first active object with a name. Tests read DeathRestartB and
        // DeathMainMenuB.
        Wire(death, "Death");
        health.death = deathMenu;
    }

    static GameObject Make(string name, float x = 0, float y = 0, float z = 0, string tag = "Untagged")
    {
        // The constructor adds the object to Engine.objects, so whatever a build makes belongs to
        // that scene until the next Open clears it.
        GameObject made = new GameObject(name) { tag = tag };
        made.transform.position = new Vector3(x, y, z);
        return made;
    }

    static Image UI(string name)
    {
        return Make(name).AddComponent<Image>();
    }

    static GameObject Panel(string name)
    {
        GameObject panel = Make(name);
        // While inactive, a panel is skipped by Find, FindGameObjectsWithTag and Show, and its
        // scripts get no Start or updates.
        panel.SetActive(false);
        return panel;
    }

    // Each Sprite field gets a blank sprite, and each button field (ending in B) an object with an
    // Image, named after the field.
    static void Wire(MonoBehaviour script, string prefix)
    {
        foreach (FieldInfo field in script.GetType().GetFields())
        {
            if (field.FieldType == typeof(Sprite))
            {
                // The sprite is named after the field, which Show prints and tests compare, e.g.
                // runeSelected.
                field.SetValue(script, new Sprite(field.Name));
            }
            else if (field.FieldType == typeof(GameObject) && field.Name.EndsWith("B"))
            {
                field.SetValue(script, UI(prefix + field.Name).gameObject);
            }
        }
    }

    // Prefabs are scene objects away from the arena, tagged with their names.
    static GameObject Projectile<T>(string name) where T : MonoBehaviour
    {
        GameObject projectile = Make(name, 0, -100, 0, name);
        projectile.AddComponent<T>();
        // The Rigidbody moves the projectile by velocity times deltaTime each physics step. At 50
        // units a second that is 1 unit per 0.02 s frame.
        projectile.AddComponent<Rigidbody>();
        return projectile;
    }

    static GameObject Enemy(string kind, float speed, float dmg, float health)
    {
        GameObject enemy = Make(kind, 0, -100, 0, kind);
        NavMeshAgent agent = enemy.AddComponent<NavMeshAgent>();
        agent.speed = speed;
        // The agent walks straight at speed units a second and halts 3 units short of its
        // destination. A Skeleton at 3.5 covers 0.07 units a frame.
        agent.stoppingDistance = 3;
        enemy.AddComponent<EnemyNavigation>().dmg = dmg;
        enemy.AddComponent<EnemyBehavior>().health = health;
        return enemy;
    }
}

// The game's scenes, built in code from the project's own classes: the engine's scene files are not
// part of the project, so named textures and empty materials stand in for the art.
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds each scene's objects in code when the scene is loaded by name.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Made once at registration and shared by every scene built afterwards.
    /// </summary>
    static GameObject catnip, yarn, food, bullet, bird, mouse, crazymouse, fish;

    /// <summary>
    /// Level10 gets build index 0 and Level1 index 9, so WaveSpawner's rule starts LevelN at wave N.
    /// </summary>
    public static void Register()
    {
        catnip = Shot<DestroyCatnip>("Catnip");
        yarn = Shot<DestroyYarn>("Yarn");
        food = Shot<DestroyCatnip>("FoodShot");
        bullet = Shot<DestroyCatnip>("GatBullet");
        bird = Enemy("Bird");
        mouse = Enemy("Mouse");
        crazymouse = Enemy("CrazyMouse");
        fish = Engine.Prefab("Fish");
        // Registration order sets the build indices, so reordering these calls moves every level's
        // index.
        for (int n = 10; n >= 1; n--)
        {
            SceneManager.Register("Level" + n, Level);
        }
        SceneManager.Register("MainMenu", MainMenu);
        SceneManager.Register("Shop", Shop);
    }

    /// <summary>
    /// A projectile prefab with a Rigidbody and the given script on it.
    /// </summary>
    static GameObject Shot<T>(string name) where T : Component, new()
    {
        GameObject shot = Engine.Prefab(name);
        shot.AddComponent<Rigidbody>();
        shot.AddComponent<T>();
        return shot;
    }

    /// <summary>
    /// Tagged Enemy so that tag lookups, such as the kill command, find it.
    /// </summary>
    static GameObject Enemy(string name)
    {
        GameObject enemy = Engine.Prefab(name);
        enemy.tag = "Enemy";
        return enemy;
    }

    static GameObject Obj(string name, GameObject parent = null)
    {
        GameObject g = new GameObject(name);
        // A null parent leaves the object at the scene root.
        g.transform.SetParent(parent?.transform);
        return g;
    }

    static GameObject Mesh(string name, GameObject parent)
    {
        GameObject g = Obj(name, parent);
        g.AddComponent<MeshRenderer>();
        return g;
    }

    /// <summary>
    /// Fills each empty public object or component field: with the live object of the field's name
    /// where there is one, else with a new child of that name, placed apart from the others.
    /// </summary>
    static void Wire(Component script)
    {
        FieldInfo[] fields = script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance);
        // The field's position in the list also places any child created for it. For example,
        // field 3 goes to (3, 0, 10), so created children never overlap.
        for (int i = 0; i < fields.Length; i++)
        {
            FieldInfo f = fields[i];
            bool isObject = f.FieldType == typeof(GameObject);
            // Fields already set are left alone, as are fields of any type other than GameObject
            // or a Component. Assigning a field before calling Wire therefore keeps that value.
            if (f.GetValue(script) != null || !isObject && !f.FieldType.IsSubclassOf(typeof(Component)))
            {
                continue;
            }
            // Only GameObject fields look for an existing object of the same name. Component
            // fields always get a new child.
            GameObject g = isObject ? Program.Find(f.Name, false) : null;
            if (g == null)
            {
                g = Obj(f.Name, script.gameObject);
                g.transform.position = new Vector3(i, 0f, 10f);
            }
            // A component field receives a new component of the field's exact declared type on
            // that child.
            f.SetValue(script, isObject ? g : g.AddComponent(f.FieldType));
        }
    }

    static void MainMenu()
    {
        // Seven spawns, each turned 45 degrees further than the last. MainMenuCat1 finds them by
        // the Spawn tag and treats Spawn3 and Spawn7 specially by name.
        for (int i = 1; i <= 7; i++)
        {
            GameObject spawn = Obj("Spawn" + i);
            spawn.tag = "Spawn";
            spawn.transform.position = new Vector3(i, 0f, 0f);
            spawn.transform.rotation = Quaternion.Euler(0f, 45f * i, 0f);
        }
        GameObject cat = Obj("MenuCat");
        cat.AddComponent<Rigidbody>();
        cat.AddComponent<AudioSource>();
        MainMenuCat1 menuCat = cat.AddComponent<MainMenuCat1>();
        menuCat.knockaudio = Obj("Knock", cat);
        // Combined with the inactive start below, the knock plays each time waitformeow activates
        // the object.
        menuCat.knockaudio.AddComponent<AudioSource>().playOnAwake = true;
        menuCat.knockaudio.SetActive(false);
        // Hats are meshes because CheckUnlocks sets a texture on each hat's Renderer.
        menuCat.hats = new[] { Mesh("Hat1", cat), Mesh("Hat2", cat) };
        // A child of Hat1, so it takes the same design texture as its hat.
        Mesh("Hat1Pompom", menuCat.hats[0]);
        // Collars have no Renderer, because CheckUnlocks only turns them on and off.
        menuCat.collars = new[] { Obj("Collar1", cat), Obj("Collar2", cat) };
        menuCat.textures = new[] { new Texture { name = "Design1" }, new Texture { name = "Design2" } };
        menuCat.CatBreeds = new[] { new Texture { name = "Tabby" }, new Texture { name = "Siamese" } };
        // Needs a Renderer for the breed texture.
        menuCat.cat = Mesh("CatBody", cat);
        Obj("MenuButtons").AddComponent<MenuButtonManager>();
    }

    static void Shop()
    {
        Wire(Obj("Shop").AddComponent<UpgradeManager>());
    }

    static void Level()
    {
        GameObject kitten = Obj("kitten");
        kitten.AddComponent<CustomMouseLook>();
        PlayerHealth health = kitten.AddComponent<PlayerHealth>();
        Wire(health);
        // The slider comes from Wire, so its range is set here to match the default startingHealth
        // of 100.
        health.healthSlider.maxValue = health.healthSlider.value = 100f;

        GameObject gun = Obj("PlayerGun", kitten);
        gun.AddComponent<Rigidbody>();
        WeaponSwitch weapons = gun.AddComponent<WeaponSwitch>();
        weapons.gatling = Mesh("gatling", gun);
        Mesh("gatlingBarrel", weapons.gatling);
        weapons.gatlingbutton = Obj("gatlingbutton");
        weapons.gatlinggunbutton = weapons.gatlingbutton.AddComponent<Button>();
        Wire(weapons);
        ShootGat gat = Obj("GatSpawner", weapons.gatling).AddComponent<ShootGat>();
        // Assigned before Wire so Wire keeps this prefab.
        gat.ammo = bullet;
        Wire(gat);
        shoot catnipGun = Obj("catnipSpawner", gun).AddComponent<shoot>();
        catnipGun.ammo = catnip;
        Wire(catnipGun);
        shootYarn cannon = Obj("yarnSpawner", gun).AddComponent<shootYarn>();
        cannon.ammo = yarn;
        cannon.yarnball = Obj("yarnball", cannon.gameObject);
        cannon.yarnball.AddComponent<ParticleSystem>();
        Wire(cannon);
        shootFood launcher = Obj("FoodSpawner", gun).AddComponent<shootFood>();
        launcher.ammo = food;
        Wire(launcher);

        Wire(Obj("SkillBar").AddComponent<SkillBarController>());
        Wire(Obj("HUD").AddComponent<ScoreManager>());
        Wire(Obj("PauseMenu").AddComponent<PauseMenuManager>());

        GameObject spawner = Obj("Spawner");
        // FishSpawn comes first so that its Start has run when wave 10 cancels the fish.
        FishSpawn fishSpawn = spawner.AddComponent<FishSpawn>();
        fishSpawn.fish = fish;
        Wire(fishSpawn);
        GameObject vacuum = Obj("vacuum");
        vacuum.transform.position = new Vector3(0f, 0f, 30f);
        vacuum.AddComponent<VacuumAI>().target = kitten;
        WaveSpawner waves = spawner.AddComponent<WaveSpawner>();
        waves.bird = bird;
        waves.mouse = mouse;
        waves.crazymouse = crazymouse;
        Wire(waves);
        // BossColls already exists here because Wire just filled it.
        waves.BossColls.AddComponent<Collider>();
        waves.BossColls.AddComponent<Collider>();

        GameObject truck = Obj("Truck");
        truck.AddComponent<Rigidbody>();
        truck.AddComponent<TruckBounce>();
        truck.AddComponent<TruckDoors>();
        Obj("FrontWheels", truck).AddComponent<WheelRotation>();
        Obj("BackWheels", truck).AddComponent<WheelRotation>();
        GameObject trolley = Obj("Trolley", truck);
        // Tag spelled as it stands, since tag comparisons must match exactly.
        trolley.tag = "Trolly";
        trolley.AddComponent<WheelRotation>();
    }
}

/*
 * Builds the scene by hand. Build resets the static mission state and adds a player, two fences in
 * a defense mission, audio and icon objects, and then a zombie whose components, children and
 * effect templates are wired while it is off. Prefab makes inactive templates that exist only to
 * be cloned. Build only adds objects, so the tests clear the scene before each call.
 */
using UnityEngine;
using System.Linq;

/// <summary>
/// Builds what the scene and the zombie prefab would hold, as the Unity editor would.
/// </summary>
public static class ExampleScene
{
    public static LittleZombieController Build(LittleZombieController.NameZombie zombieType, MissionData.MISSION_TYPE missionType, int missionIndex)
    {
        new GameObject("Player").tag = TagManagers.PlayerTag;
        // The mission check sits in the loop condition, so a NORMAL mission makes no fence, while
        // DEFENSE makes two at x -1, at y -1.5 and 1.5 (3·0 − 1.5 and 3·1 − 1.5).
        for (int i = 0; missionType == MissionData.MISSION_TYPE.DEFENSE && i < 2; i++)
            new GameObject("Fence " + i) { tag = TagManagers.DefenceFenceTag }.transform.position = new Vector3(-1, 3 * i - 1.5f);
        MissionManager.missionData = new MissionData { currentMissionType = missionType, missionIndex = missionIndex };
        // The counts are static and outlive a scene, so they are emptied to hold only this scene's
        // reports.
        MissionManager.targetCounts.Clear();

        GameObject audio = new GameObject("AudioManager");
        // Added before AudioManager so that it already exists when AudioManager's Awake and
        // OnEnable run inside AddComponent.
        audio.AddComponent<AudioSource>();
        AudioManager audioManager = audio.AddComponent<AudioManager>();
        audioManager.zombieAttackClip = new AudioClip { name = "zombie_attack" };
        audioManager.zombieDieClip = new AudioClip { name = "zombie_die" };

        new GameObject("MisionSprite").AddComponent<MisionSprite>().missionSprite = Enumerable.Range(0, 10).Select(i => new Sprite { name = "icon " + i }).ToArray();

        GameObject body = new GameObject("LittleZombie");
        // Kept off while components are added, so no script gets Awake or OnEnable before the
        // fields below are set.
        body.SetActive(false);
        body.transform.position = new Vector3(6, 2);
        body.AddComponent<SpriteRenderer>();
        body.AddComponent<HealthController>();
        body.AddComponent<Animator>().behaviours.Add(new SMBAttack());
        body.AddComponent<ZombieGun>().enabled = false;
        LittleZombieController zombie = body.AddComponent<LittleZombieController>();
        body.AddComponent<CharacterPhysicController>();
        zombie.currentZombieType = zombieType;
        zombie._gun = body.GetComponent<ZombieGun>();
        zombie.healthCollider = body.AddComponent<BoxCollider2D>();
        zombie.weaponCollider = Child("Weapon", body);
        zombie.lifeBar = Child("LifeBar", body);
        zombie.lifeFull = Child("LifeFull", zombie.lifeBar);
        zombie.fx_Dead = new[] { Child("DeadEffect", body) };
        zombie.fx_Dead[0].SetActive(false);
        zombie.fx_Dead[0].AddComponent<ParticleSystem>();
        zombie.fx_BigBlood = Prefab("BigBlood");
        zombie.fx_SmallBlood = Prefab("SmallBlood");
        zombie.coinPrefab = Prefab("Coin");
        // Wakes the scripts in the order they were added, so HealthController has filled its
        // health before any script added after it runs.
        body.SetActive(true);
        return zombie;
    }

    static GameObject Child(string name, GameObject parent)
    {
        GameObject child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        return child;
    }

    static GameObject Prefab(string name)
    {
        GameObject prefab = new GameObject(name);
        // Inactive, so the template runs nothing and tag searches skip it; clones copy that
        // inactive state.
        prefab.SetActive(false);
        prefab.AddComponent<SpriteRenderer>();
        prefab.AddComponent<FXSortingLayerBaseOnYAxis>();
        return prefab;
    }
}

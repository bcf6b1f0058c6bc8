using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Zombie = LittleZombieController.NameZombie;
using Mission = MissionData.MISSION_TYPE;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ZombieTests
{
    static readonly Vector3 left = new Vector3(5, 3);
    static readonly HashIDs ids = HashIDs.Instance;
    static StringWriter output;

    static LittleZombieController Build(Zombie type = Zombie.HAND_ATTACK, Mission mission = Mission.NORMAL, int index = 0)
    {
        SceneManager.LoadScene("Game");
        System.Console.SetOut(output = new StringWriter());
        return ExampleScene.Build(type, mission, index);
    }

    static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
            MonoBehaviour.RunFrame(0.1f);
    }

    /// <summary>
    /// Clones are untagged and carry a (Clone) suffix; only active ones are found, so pooled
    /// instances that are off are left out.
    /// </summary>
    static GameObject[] Spawned(string name) => GameObject.FindGameObjectsWithTag("Untagged").Where(go => go.name == name + "(Clone)").ToArray();

    [Fact]
    public void SpawnCreepsUpWithTypeSettings()
    {
        LittleZombieController zombie = Build();
        Frames(10);
        Assert.Equal(6, zombie.transform.position.x);
        // A BOSS at mission index 3 is expected to start at 115 health, not the default 100.
        Assert.Equal(115, Build(Zombie.BOSS, index: 3).GetComponent<HealthController>().CurrentHealth);
        Assert.True(Build(Zombie.GUN_ATTACK)._gun.enabled);
    }

    [Theory]
    [InlineData(Mission.NORMAL, 6, 1)]
    [InlineData(Mission.NORMAL, -6, -1)]
    [InlineData(Mission.DEFENSE, 6, 1)]
    public void ChaseReachesAndFacesTarget(Mission mission, float startX, float facing)
    {
        LittleZombieController zombie = Build(mission: mission);
        zombie.transform.position = new Vector3(startX, -2);
        zombie.EnemyStartChase();
        Frames(40);
        Vector3 at = zombie.transform.position;
        // Passes if a target of the mission's tag is within 0.2 in y and the zombie sits on the
        // facing side of it, at most 1 away in x.
        Assert.Contains(GameObject.FindGameObjectsWithTag(mission == Mission.NORMAL ? TagManagers.PlayerTag : TagManagers.DefenceFenceTag), target =>
            Mathf.Abs(at.y - target.transform.position.y) <= 0.2f && (at.x - target.transform.position.x) * facing is > 0 and <= 1);
        Assert.Equal((facing, facing), (zombie.transform.localScale.x, zombie.lifeBar.transform.localScale.x));
    }

    [Fact]
    public void AttackInRangeWithThrottledSound()
    {
        LittleZombieController zombie = Build();
        zombie.transform.position = new Vector3(0.5f, 0);
        zombie.EnemyStartChase();
        Frames(12);
        Assert.Equal(6, zombie.GetComponent<Animator>().triggers.Count(id => id == ids.AttackTrigger));
        // In 1.2 s, six attack triggers but only two attack sounds are expected; Split gives one
        // more piece than there are matches.
        Assert.Equal(2, output.ToString().Split("sound: zombie_attack").Length - 1);
    }

    [Fact]
    public void DamageSlowsHurtsAndBleeds()
    {
        LittleZombieController zombie = Build();
        zombie.weaponCollider.SetActive(true);
        zombie.GetDamage(30, left);
        Assert.False(zombie.weaponCollider.activeSelf);
        // 30 damage leaves 70 of 100, so the life bar's fill is expected at 70 / 100 = 0.7.
        Assert.Equal((70, 0.7f), (zombie.GetComponent<HealthController>().CurrentHealth, zombie.lifeFull.transform.localScale.x));
        Assert.Equal(zombie.speedSlowHorizontal, zombie.CurrentHorizontalSpeed);
        Assert.Contains(ids.GetHurtTrigger, zombie.GetComponent<Animator>().triggers);
        // Exactly one sorting effect is expected under the zombie: the BigBlood, at the hit point
        // (5, 3) with scale 1 for a hit from the left.
        Transform big = zombie.GetComponentsInChildren<FXSortingLayerBaseOnYAxis>(true).Single().transform;
        Assert.Equal((5, 3, 1), (big.position.x, big.position.y, big.localScale.x));
        zombie.GetDamageByFrame(30, new Vector3(7, 3));
        // The second active SmallBlood is expected to be mirrored to -1 for this hit at x 7, right
        // of the zombie at 6.
        Assert.Equal(-1, Spawned("SmallBlood")[1].transform.localScale.x);
        Frames(1);
        Assert.Equal(zombie.maxHorizontalSpeed, zombie.CurrentHorizontalSpeed);
        // 100 − 30 − 30 − 40 = 0, so this hit kills and the sprite is expected to turn black.
        zombie.GetDamageByFrame(40, left);
        Assert.Equal(Color.black, zombie.GetComponent<SpriteRenderer>().color);
    }

    [Theory]
    [InlineData(Zombie.GUN_ATTACK, "ZOMBIES")]
    [InlineData(Zombie.BOSS, "BOSS")]
    public void DeathIsCountedAndFinal(Zombie type, string target)
    {
        LittleZombieController zombie = Build(type);
        zombie.GetDamage(200, left);
        Assert.Contains("sound: zombie_die", output.ToString());
        Assert.Equal((false, false), (zombie.healthCollider.enabled, zombie._gun.enabled));
        Assert.Equal(ids.DeadTrigger, zombie.GetComponent<Animator>().triggers.Last());
        // Build cleared the counts, so one report is expected: a GUN_ATTACK zombie counts as
        // ZOMBIES and a BOSS as BOSS.
        Assert.Equal(1, MissionManager.targetCounts[target]);
        zombie.EnemyStartChase();
        Frames(10);
        // The chase order after death is expected to do nothing, leaving x at 6.
        Assert.Equal(6, zombie.transform.position.x);
        zombie.ActiveEffectDead(0);
        Assert.Equal((true, false), (zombie.fx_Dead[0].activeSelf, zombie.lifeBar.activeSelf));
    }

    [Fact]
    public void DisableHidesDeathEffectAndDropsCoin()
    {
        LittleZombieController zombie = Build();
        zombie.gameObject.SetActive(false);
        Assert.Empty(Spawned("Coin"));
        zombie.gameObject.SetActive(true);
        zombie.GetDamage(100, left);
        zombie.ActiveEffectDead(0);
        zombie.gameObject.SetActive(false);
        Assert.False(zombie.fx_Dead[0].activeSelf);
        Assert.Equal(new Vector3(6, 2), Spawned("Coin").Single().transform.position);
    }

    [Fact]
    public void MissionIconsKeepOneInstance()
    {
        Build();
        MisionSprite icons = MisionSprite.Instance;
        Build();
        // The second build is expected to leave the first holder as Instance, with only one active
        // MisionSprite.
        Assert.Same(icons, MisionSprite.Instance);
        Assert.Single(Object.FindObjectsOfType(typeof(MisionSprite)));
        Assert.Same(icons.missionSprite[8], icons.GetMissionIcon("ZOMBIES"));
        Assert.Null(icons.GetMissionIcon("ZOMBIE"));
    }

    [Fact]
    public void BossIsNotSlowedNorHurt()
    {
        LittleZombieController zombie = Build(Zombie.BOSS);
        zombie.GetDamage(30, left);
        Assert.Equal(zombie.maxHorizontalSpeed, zombie.CurrentHorizontalSpeed);
        Assert.DoesNotContain(ids.GetHurtTrigger, zombie.GetComponent<Animator>().triggers);
    }

    [Fact]
    public void HitAtZeroHealthOnlyStopsAttack()
    {
        LittleZombieController zombie = Build();
        zombie.GetDamage(100, left);
        zombie.weaponCollider.SetActive(true);
        zombie.GetDamage(30, left);
        Assert.False(zombie.weaponCollider.activeSelf);
        // The hit at zero health is expected to spawn no second BigBlood.
        Assert.Single(Spawned("BigBlood"));
    }

    [Fact]
    public void HealthEventsAndRefill()
    {
        HealthController health = Build().GetComponent<HealthController>();
        int damaged = 0, dead = 0;
        health.OnStateDamage += () => damaged++;
        health.OnStateDead += () => dead++;
        // 150 is a rise, so nothing fires; 50 fires damage; -10 is clamped to 0 and fires death;
        // -20 clamps to 0 again, which is no drop, so nothing fires: (1, 1, 0).
        health.CurrentHealth = 150;
        health.CurrentHealth = 50;
        health.CurrentHealth = -10;
        health.CurrentHealth = -20;
        Assert.Equal((1, 1, 0), (damaged, dead, health.CurrentHealth));
        health.gameObject.SetActive(false);
        // OnEnable refills health to MaxHealth, 100.
        health.gameObject.SetActive(true);
        Assert.Equal(100, health.CurrentHealth);
    }

    [Fact]
    public void PoolReusesOnlyTurnedOffInstances()
    {
        GameObject prefab = Build().coinPrefab;
        GameObject first = SmartPool.Spawn(prefab, left, Quaternion.identity);
        // With no instance turned off, the second spawn is a new clone; once the first is off, it
        // is the one reused.
        Assert.NotSame(first, SmartPool.Spawn(prefab, left, Quaternion.identity));
        first.SetActive(false);
        Assert.Same(first, SmartPool.Spawn(prefab, left, Quaternion.identity));
    }
}

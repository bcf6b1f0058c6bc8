// Does the engine's part for one scene. Arguments: zombie type, mission type, mission index.
using UnityEngine;
using System;
using System.Linq;

// Defaults to a HAND_ATTACK zombie in a NORMAL mission at index 0; a name not in the enum makes
// Enum.Parse throw.
LittleZombieController zombie = ExampleScene.Build(Enum.Parse<LittleZombieController.NameZombie>(args.ElementAtOrDefault(0) ?? "HAND_ATTACK"),
    Enum.Parse<MissionData.MISSION_TYPE>(args.ElementAtOrDefault(1) ?? "NORMAL"), int.Parse(args.ElementAtOrDefault(2) ?? "0"));
HealthController health = zombie.GetComponent<HealthController>();
HashIDs ids = HashIDs.Instance;

// Advances count frames of 0.1 s each and prints the zombie's state, showing any trigger id other
// than attack or hurt as Dead. It then clears the triggers, so each line lists only new ones.
void Frames(string step, int count)
{
    for (int i = 0; i < count; i++)
        MonoBehaviour.RunFrame(0.1f);
    Console.WriteLine("{0}, {1} frames: at {2}, health {3}, life bar {4:0.00}, speed {5}, gun {6}, triggers [{7}]", step, count, zombie.transform.position, health.CurrentHealth,
        zombie.lifeFull.transform.localScale.x, zombie.CurrentHorizontalSpeed, zombie._gun.enabled, string.Join(" ", zombie.GetComponent<Animator>().triggers
        .Select(id => id == ids.AttackTrigger ? "Attack" : id == ids.GetHurtTrigger ? "GetHurt" : "Dead")));
    zombie.GetComponent<Animator>().triggers.Clear();
}

Frames(zombie.currentZombieType + " in a " + MissionManager.missionData.currentMissionType + " mission, creeping up", 5);
zombie.EnemyStartChase();
for (int i = 1; i <= 4; i++)
    Frames("chase and attack", 10);
// Half a unit left of the zombie; the later hits at x + 1 land on its right.
Vector3 hit = new Vector3(zombie.transform.position.x - 0.5f, 0.5f);
zombie.GetDamage(30, hit);
Transform blood = zombie.GetComponentsInChildren<FXSortingLayerBaseOnYAxis>(true)[0].transform;
// Zero frames prints the state right after the hit without advancing time.
Frames("hit from the left, weapon " + zombie.weaponCollider.activeSelf + ", blood at " + blood.position + " scale " + blood.localScale.x, 0);
Frames("later", 1);
// HealthController clamps health at 0, so the loop ends once a hit empties it.
while (health.CurrentHealth > 0)
    zombie.GetDamageByFrame(30, new Vector3(hit.x + 1, hit.y));
Frames("hit from the right until dead, black " + zombie.GetComponent<SpriteRenderer>().color.Equals(Color.black), 0);
// Called on a dead zombie; the tests expect it to stay in place.
zombie.EnemyStartChase();
Frames("EnemyStartChase", 5);
zombie.ActiveEffectDead(0);
Console.WriteLine("death effect {0}, life bar {1}", zombie.fx_Dead[0].activeSelf, zombie.lifeBar.activeSelf);
zombie.gameObject.SetActive(false);
// Coins are untagged clones, and Last takes the last active one in scene order.
Console.WriteLine("turned off: death effect {0}, coin at {1}", zombie.fx_Dead[0].activeSelf,
    GameObject.FindGameObjectsWithTag("Untagged").Last(go => go.name == "Coin(Clone)").transform.position);
Console.WriteLine("mission counts {0}, icons ZOMBIES {1}, BOSS {2}", string.Join(", ", MissionManager.targetCounts),
    MisionSprite.Instance.GetMissionIcon("ZOMBIES").name, MisionSprite.Instance.GetMissionIcon("BOSS").name);

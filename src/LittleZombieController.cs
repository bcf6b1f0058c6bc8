/*
 * Drives a pooled zombie enemy that walks toward a target and attacks it, and reacts to damage and
 * death. Awake picks the target: the object tagged as the player, or a random defence fence in
 * defence missions. Each Update runs one step of a small state machine. CHASE moves the zombie on
 * both axes and switches to ATTACK once it is close. ATTACK fires the animator trigger and returns
 * to CHASE. OnEnable resets speed, colour, collider and timers for reuse and subscribes to the
 * HealthController events, which OnDisable removes.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;


public class LittleZombieController : MonoBehaviour, ITakeDamage
{
    public enum NameZombie {HAND_ATTACK,BOSS,GUN_ATTACK};
    /// <summary>
    /// OnEnable overwrites this with CREEP_UP, in which Update does nothing, so an enabled zombie
    /// stands still until EnemyStartChase moves it to CHASE.
    /// </summary>
    private StateEnemy currentState = StateEnemy.CHASE;
    public NameZombie currentZombieType;

    public ZombieGun _gun;

    public GameObject weaponCollider;
    public GameObject fx_BigBlood;
    public GameObject fx_SmallBlood;
    public GameObject[] fx_Dead;
    public GameObject coinPrefab;

    SMBAttack smbAttack;
    GameObject m_fxDead;

    HealthController healthController;
    Animator animator;
    CharacterPhysicController controller;

    Transform targetTransform;
    /// <summary>
    /// Keeps the running slow coroutine so that a new hit can stop it and restart the slow period
    /// instead of running two timers at once.
    /// </summary>
    IEnumerator slowSpeedCoroutine;

    /// <summary>
    /// Set by ChaseState when either axis still needed movement this frame, and cleared again
    /// before that call returns.
    /// </summary>
    bool followTarget = false;

    /// <summary>
    /// Adds up frame time only on ATTACK frames; the attack sound plays once it passes 0.25
    /// seconds.
    /// </summary>
    float timerAttack;

    #region Interface Implementation

    public bool IsHurting { get; set; }
    public float CurrentVerticalSpeed { get; set; }
    public float CurrentHorizontalSpeed { get; set; }

    #endregion

    public float maxVerticalSpeed = 1.5f;
    public float maxHorizontalSpeed = 2f;

    [Header("Player hurting")]
    public float speedSlowVertical = 1.7f;
    public float speedSlowHorizontal = 2.7f;
    public float timeSlow = 0.1f;


    //get render element to blinkColor
    SpriteRenderer[] elementSprites;

    //disable box collider when dead
    public BoxCollider2D healthCollider;

    public GameObject lifeBar;
    public GameObject lifeFull;

    #region Mono Behavior

    void Awake()
    {
        healthController = GetComponent<HealthController>();
        animator = GetComponent<Animator>();
        controller = GetComponent<CharacterPhysicController>();

        //get target is the player transform 
        if (MissionManager.missionData.currentMissionType != MissionData.MISSION_TYPE.DEFENSE)
        {
            targetTransform = GameObject.FindGameObjectWithTag(TagManagers.PlayerTag).transform;
        }
        else
        {
            // The fence is chosen once, in Awake, so a pooled zombie keeps the same fence each
            // time it is re-enabled.
            targetTransform = GetDefenceFence();
        }


        elementSprites = GetComponentsInChildren<SpriteRenderer>(true);

        weaponCollider.SetActive(false);

    }

    public Transform GetDefenceFence()
    {
        GameObject[] targetList = GameObject.FindGameObjectsWithTag(TagManagers.DefenceFenceTag);
        // Random.Range with int arguments excludes the upper bound, giving an index from 0 to
        // Length-1; at least one tagged fence must exist.
        return targetList[Random.Range(0, targetList.Length)].transform;
    }

    void OnEnable()
    {
        currentState = StateEnemy.CREEP_UP;


        //get attack behaviour
        smbAttack = animator.GetBehaviour<SMBAttack>();
        // Gives the animator's attack behaviour a reference to the weapon collider, which Awake
        // has already deactivated.
        smbAttack.weaponObject = weaponCollider;

        // Each subscription is paired with a removal in OnDisable, so a reused zombie never
        // receives the same event twice.
        healthController.OnStateDamage += ActionGetHurt;
        healthController.OnStateDead += ActionDead;

        CurrentHorizontalSpeed = maxHorizontalSpeed;
        CurrentVerticalSpeed = maxVerticalSpeed;

        RevertColor();

        healthCollider.enabled = true;

        lifeBar.SetActive(false);

        timerAttack = 0;

        if(currentZombieType == NameZombie.GUN_ATTACK)
        {
            _gun.enabled = true;
        }

        if(currentZombieType == NameZombie.BOSS)
        {
            // Boss health grows with the mission, for example MaxHealth 100 at missionIndex 3
            // gives 115.
            healthController.CurrentHealth = healthController.MaxHealth + MissionManager.missionData.missionIndex *5;
        }
    }

    void OnDisable()
    {
        healthController.OnStateDamage -= ActionGetHurt;
        healthController.OnStateDead -= ActionDead;

        // m_fxDead is only set by ActiveEffectDead, so it stays null for a zombie that never
        // played a death effect.
        if(m_fxDead)
         m_fxDead.SetActive(false);
        // Only a killed zombie drops a coin, at its current position.
        if (currentState == StateEnemy.DEAD)
            SmartPool.Spawn(coinPrefab, transform.position, Quaternion.identity);
    }

    void Update()
    {
        // State changes made inside ChaseState or AttackState write the field and take effect on
        // the next frame.
        ProcessState(currentState);
    }


    void ProcessState(StateEnemy currentState)
    {
        switch (currentState)
        {
            case StateEnemy.CREEP_UP:
                break;

            case StateEnemy.ATTACK:
                AttackState();
                break;

            case StateEnemy.CHASE:
                ChaseState();
                break;

            case StateEnemy.DEAD:
                break;
            default:
                break;
        }
    }

    void ChaseState()
    {
        //chase the player on the x axis
        if (Mathf.Abs(transform.position.x - targetTransform.position.x) > 1)
        {
            // Example: the zombie at x 0 and the target at x 3 differ by more than 1, so it is
            // pushed right at CurrentHorizontalSpeed.
            controller.SetHorizontalForce(transform.position.x < targetTransform.position.x ? CurrentHorizontalSpeed : -CurrentHorizontalSpeed);
            followTarget = true;
        }
        else
        {
            controller.SetHorizontalForce(0);
        }

        //if passed the player on the y axis, chase the player. 
        if (Mathf.Abs(transform.position.y - targetTransform.position.y) > 0.2f)
        {
            controller.SetVerticalForce(transform.position.y < targetTransform.position.y ? CurrentVerticalSpeed : -CurrentVerticalSpeed);
            followTarget = true;
        }
        else
        {
            controller.SetVerticalForce(0);
        }

        //transform to opposite when chase the player.
        if (Mathf.Abs(transform.position.x - targetTransform.position.x) > 0.3f)
        {
            // Within 0.3 units on x, the zombie keeps its last facing.
            FacingTarget();
        }


        //switch state to Attack when closing to the player on both axis.        
        if (followTarget)
        {
            followTarget = false;
            return;
        }
        else
        {
            currentState = StateEnemy.ATTACK;
        }
    }

    void AttackState()
    {
        //set attack trigger and switch back chase state.
        animator.SetTrigger(HashIDs.Instance.AttackTrigger);
        // AttackState lasts a single frame, so a zombie in range alternates ATTACK and CHASE and
        // sets the trigger every other frame. At 60 frames per second each ATTACK frame adds about
        // 0.0167, so the sound plays after 16 attack frames, roughly every half second.
        currentState = StateEnemy.CHASE;

        //play zombie attack

        timerAttack += Time.deltaTime;

        if(timerAttack > 0.25f)
        {
            timerAttack = 0;
            AudioManager.Instance.PlayZombieAttack();
        }
            
    }

    // chase the player
    public void EnemyStartChase()
    {
        if (currentState != StateEnemy.DEAD)
        {
            currentState = StateEnemy.CHASE;
        }
    }

    #endregion

    public void GetDamage(int damage, Vector3 positionGetDamage)
    {       
        
        // stop attack
        smbAttack.StopAttack();

        // At exactly zero health the hit changes nothing more, although the attack has already
        // been stopped above.
        if (healthController.CurrentHealth == 0)
        {
            return;
        }

        healthController.CurrentHealth -= damage;
        lifeBar.SetActive(true);

        // The cast avoids integer division; for example 30 of 100 health gives a bar scaled to 0.3
        // on x.
        lifeFull.transform.localScale = new Vector3((float)healthController.CurrentHealth / healthController.MaxHealth, 1, 1);

        //Add slow state
        if (currentZombieType != NameZombie.BOSS)
        {
            // Bosses are never slowed; other zombies restart the slow period on every hit.
            if (slowSpeedCoroutine != null)
            {
                StopCoroutine(slowSpeedCoroutine);
            }
            slowSpeedCoroutine = SlowSpeed();
            StartCoroutine(slowSpeedCoroutine);
        }

        //play pooling FX spawn
        var fxBlood = SmartPool.Spawn(fx_BigBlood, new Vector3(positionGetDamage.x, positionGetDamage.y), fx_BigBlood.transform.rotation);
        var fxSmallBlood = SmartPool.Spawn(fx_SmallBlood, new Vector3(positionGetDamage.x, positionGetDamage.y), fx_SmallBlood.transform.rotation);

        // A hit from the left keeps the blood unflipped, and a hit from the right mirrors it on x.
        if(positionGetDamage.x < transform.position.x)
        {
            fxBlood.transform.localScale = new Vector3(1, 1, 1);
            fxSmallBlood.transform.localScale = new Vector3(1, 1, 1);
        }
        else
        {
            fxBlood.transform.localScale = new Vector3(-1, 1, 1);
          
            fxSmallBlood.transform.localScale = new Vector3(-1, 1, 1);
        }

        //Set sorting layer for blood effect

       fxBlood.GetComponent<FXSortingLayerBaseOnYAxis>().Initial(transform.position.y, transform);
        fxSmallBlood.GetComponent<FXSortingLayerBaseOnYAxis>().Initial(transform.position.y, transform);


        //set fx is child for stop when dispose.
        fxBlood.transform.SetParent(transform);
    }

    public void GetDamageByFrame(int damage, Vector3 positionGetDamage)
    {
        GetDamage(damage, positionGetDamage);
        // A hit that takes health to zero or below turns every sprite black; RevertColor in
        // OnEnable restores white when the zombie is reused.
        if (healthController.CurrentHealth <= 0)
        {
            BlinkColor();
        }
    }

    #region Enemy Status

    void FacingTarget()
    {
        // A zombie to the right of its target gets x scale 1; otherwise it is mirrored to -1.
        transform.localScale = transform.position.x > targetTransform.position.x ? new Vector3(1, 1, 1) : new Vector3(-1, 1, 1);

        // Copies the sign of the body's x scale onto the life bar.
        lifeBar.transform.localScale = new Vector3(System.Math.Sign(transform.localScale.x), 1, 1);
    }

    void ActionGetHurt()
    {
        // Bosses skip the hurt animation, just as GetDamage skips their slow.
        if(currentZombieType != NameZombie.BOSS)
         animator.SetTrigger(HashIDs.Instance.GetHurtTrigger);
    }

    void ActionDead()
    {
        AudioManager.Instance.PlayZombieDie();

        // DEAD makes Update do nothing and makes EnemyStartChase ignore the call. It also makes
        // OnDisable spawn a coin.
        currentState = StateEnemy.DEAD;

        healthCollider.enabled = false;

        if(currentZombieType == NameZombie.GUN_ATTACK)
        _gun.enabled = false;

        if(currentZombieType == NameZombie.BOSS)
        {
            // These target names are the same keys that MisionSprite.GetMissionIcon maps to icons.
            MissionManager.ProcessTarget("BOSS");
        }else
        {
            MissionManager.ProcessTarget("ZOMBIES");
        }
        
        animator.SetTrigger(HashIDs.Instance.DeadTrigger);

        controller.SetHorizontalForce(0);
        controller.SetVerticalForce(0);
    }

    public void ActiveEffectDead(int index)
    {
        // The caller picks which death effect to show by its index in fx_Dead; OnDisable
        // deactivates it again.
        m_fxDead = fx_Dead[index];
        m_fxDead.SetActive(true);
        lifeBar.SetActive(false);

        if (m_fxDead.GetComponent<ParticleSystem>())
            m_fxDead.GetComponent<ParticleSystem>().Play();
    }

    IEnumerator SlowSpeed()
    {
        CurrentHorizontalSpeed = speedSlowHorizontal;
        CurrentVerticalSpeed = speedSlowVertical;

        // With the defaults, the slow speeds apply for 0.1 seconds before the max speeds return.
        yield return new WaitForSeconds(timeSlow);

        CurrentHorizontalSpeed = maxHorizontalSpeed;
        CurrentVerticalSpeed = maxVerticalSpeed;
    }

    public void BlinkColor()
    {
        foreach (SpriteRenderer sprite in elementSprites)
        {
            sprite.color = Color.black;
        }
    }

    public void RevertColor()
    {
        foreach (SpriteRenderer sprite in elementSprites)
        {
            sprite.color = Color.white;
        }
    }

    #endregion

}

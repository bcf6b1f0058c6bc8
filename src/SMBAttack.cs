using UnityEngine;

/// <summary>
/// Sits on the attack state and holds the weapon collider that the attack uses.
/// </summary>
public class SMBAttack : StateMachineBehaviour
{
    public GameObject weaponObject;

    public void StopAttack()
    {
        weaponObject.SetActive(false);
    }
}

/*
 * Hashes three Animator parameter names once, when the shared static Instance is created, for use
 * as int ids.
 */
using UnityEngine;

/// <summary>
/// Animator parameter ids, hashed once.
/// </summary>
public class HashIDs
{
    public static readonly HashIDs Instance = new HashIDs();

    public readonly int AttackTrigger = Animator.StringToHash("Attack");
    public readonly int GetHurtTrigger = Animator.StringToHash("GetHurt");
    public readonly int DeadTrigger = Animator.StringToHash("Dead");
}

using UnityEngine;

/// <summary>
/// The gun of a GUN_ATTACK zombie, on while the zombie lives.
/// </summary>
public class ZombieGun : MonoBehaviour
{
}

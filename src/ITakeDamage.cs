using UnityEngine;

/// <summary>
/// Whatever a hit reaches.
/// </summary>
public interface ITakeDamage
{
    bool IsHurting { get; set; }
    float CurrentVerticalSpeed { get; set; }
    float CurrentHorizontalSpeed { get; set; }

    void GetDamage(int damage, Vector3 positionGetDamage);
}

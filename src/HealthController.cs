using UnityEngine;
using System;

/// <summary>
/// Health, full at every enable. A drop raises damage above zero, else death once at zero.
/// </summary>
public class HealthController : MonoBehaviour
{
    public int MaxHealth = 100;
    int currentHealth;

    public event Action OnStateDamage;
    public event Action OnStateDead;

    public int CurrentHealth
    {
        get
        {
            return currentHealth;
        }
        set
        {
            int previousHealth = currentHealth;
            currentHealth = Math.Max(value, 0);

            if (currentHealth >= previousHealth)
            {
                return;
            }

            if (currentHealth > 0)
            {
                OnStateDamage?.Invoke();
            }
            else
            {
                OnStateDead?.Invoke();
            }
        }
    }

    void OnEnable()
    {
        currentHealth = MaxHealth;
    }
}

using UnityEngine;

/// <summary>
/// Moves the character each frame by the forces set, in units per second.
/// </summary>
public class CharacterPhysicController : MonoBehaviour
{
    float horizontalForce;
    float verticalForce;

    public void SetHorizontalForce(float force)
    {
        horizontalForce = force;
    }

    public void SetVerticalForce(float force)
    {
        verticalForce = force;
    }

    void Update()
    {
        Vector3 position = transform.position;
        transform.position = new Vector3(position.x + horizontalForce * Time.deltaTime, position.y + verticalForce * Time.deltaTime, position.z);
    }
}

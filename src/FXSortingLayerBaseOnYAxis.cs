using UnityEngine;

/// <summary>
/// Sorts an effect by the y of what it belongs to: lower on screen is drawn in front.
/// </summary>
public class FXSortingLayerBaseOnYAxis : MonoBehaviour
{
    public void Initial(float y, Transform owner)
    {
        foreach (SpriteRenderer sprite in GetComponentsInChildren<SpriteRenderer>(true))
        {
            sprite.sortingOrder = -(int)(y * 100);
        }
    }
}

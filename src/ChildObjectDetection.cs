using UnityEngine;

/// <summary>
/// Added at run time to a fighter's "Shield" and "ShipCollision" children, so that the fighter
/// hears of a projectile hitting that child.
/// </summary>
public class ChildObjectDetection : MonoBehaviour
{
    /// <summary>
    /// Called with this child and the name of the object that hit it.
    /// </summary>
    public event System.Action<GameObject, string> TouchDelegate;

    void OnCollisionEnter(Collision col)
    {
        if (TouchDelegate != null)
        {
            TouchDelegate(gameObject, col.gameObject.name);
        }
    }
}

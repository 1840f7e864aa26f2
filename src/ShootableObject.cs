/*
 * Base for raycast-shot targets; each subclass defines its own OnHit response.
 */
using UnityEngine;

public abstract class ShootableObject : MonoBehaviour
{
    public abstract void OnHit(RaycastHit hit);
}

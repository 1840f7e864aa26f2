/*
 * A fired bullet. Initialize gives it the origin's forward direction, its speed and the pull of
 * gravity. Each frame it casts a ray over the stretch it moves; a ShootableObject on the object hit
 * gets OnHit, and the bullet is destroyed at its first hit unless Pierce lets it fly on.
 */
using UnityEngine;

public class BulletScript : MonoBehaviour
{
    public bool Pierce;

    private Vector3 velocity;
    private float gravity;

    public void Initialize(Transform origin, float speed, float gravityForce)
    {
        velocity = origin.forward * speed;
        gravity = gravityForce;
    }

    void Update()
    {
        velocity += Vector3.down * gravity * Time.deltaTime;
        Vector3 step = velocity * Time.deltaTime;

        RaycastHit hit;
        if (Physics.Raycast(transform.position, step, out hit, step.magnitude))
        {
            ShootableObject target = hit.collider.GetComponent<ShootableObject>();
            if (target != null)
            {
                target.OnHit(hit);
            }
            if (!Pierce)
            {
                transform.position = hit.point;
                Destroy(gameObject);
                return;
            }
        }
        transform.position += step;
    }
}

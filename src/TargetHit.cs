/*
 * On a shot, spawns sparks tinted like the target and shoves the target's Rigidbody at the hit
 * point.
 */
using UnityEngine;

public class TargetHit : ShootableObject
{
    public GameObject particlesPrefab;

    public float impactForce;

    public override void OnHit(RaycastHit hit)
    {
        // The effect is nudged 0.05 along the normal, faces outward and is parented above the
        // target's root.
        var particles = Instantiate(
            particlesPrefab, hit.point + hit.normal * 0.05f,
            Quaternion.LookRotation(hit.normal), transform.root.parent).GetComponent<ParticleSystem>();

        var meshRenderer = GetComponent<MeshRenderer>();
        if(particles && meshRenderer)
        {
            particles.startColor = meshRenderer.material.color;
        }

        // The force is applied at the hit point, so off-centre hits also spin the target.
        GetComponent<Rigidbody>().AddForceAtPosition(hit.transform.forward * impactForce, hit.point);

        Destroy(particles.gameObject, 2f);
        
    }
}

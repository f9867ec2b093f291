/*
 * Moves this object at a constant velocity and dents the mesh of whatever it hits. On a collision,
 * vertices of the other collider's mesh near the first contact point are pushed along the reversed
 * contact normal, less the farther they lie.
 */
using UnityEngine;

public class MeshDeform : MonoBehaviour {

    public Vector3 relativeVelocity;

    void Update()
    {
        transform.Translate(relativeVelocity * Time.deltaTime);
    }

    void OnCollisionEnter(Collision collision)
    {
        MeshFilter filter = collision.collider.GetComponent<MeshFilter>();
        Mesh mesh = filter.mesh;
        Vector3[] deformingVertices = mesh.vertices;
        Vector3 collPos = collision.collider.transform.InverseTransformPoint(collision.contacts[0].point);
        // Speed sets the reach. At speed 2, a vertex 0.5 from the contact gets factor 0.75, and
        // one 2 or farther away is untouched.
        float radius= relativeVelocity.magnitude; 
        Vector3 force= collision.collider.transform.InverseTransformDirection(-collision.contacts[0].normal);
        for (int i = 0; i < deformingVertices.Length; i++)
        {
            Vector3 offset = deformingVertices[i] - collPos;
            if (offset.magnitude < radius)
            {
                float ForceFactor=1-(offset.magnitude/radius); //ForceFactor is in linear proportionality to closeness of vertex i to collPos
                Vector3 deflect = force * ForceFactor;
                deformingVertices[i] += deflect;
            }
        }
        mesh.vertices = deformingVertices;
        // Keeps the mesh bounds matching the moved vertices.
        mesh.RecalculateBounds();
    }
}

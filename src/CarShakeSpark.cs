using UnityEngine;
using System.Collections.Generic;
public class CarShakeSpark : MonoBehaviour
{
    [Header("开启碰撞声音")]
    public bool isCrashPlayAudio = true;
    /// <summary>
    /// One clip name appears twice, so PlayCrashAudio picks it twice as often.
    /// </summary>
    string[] shakeAudio = new string[]{ "DefaultCarImpact1", "DefaultCarImpact2" ,"DefaultCarImpact3" ,"DefaultCarImpact1" };
    [Header("开启车辆坏损效果")]
    public bool useDamage = true;
    [Header("开启车辆变形效果")]
    public bool isDeformable;
    //store each original mesh.
    //assign this script to the parent of all colliders.
    public MeshFilter[] deformableMeshFilters;
    private Vector3[] colliderVerts;
    //store original mesh data for each MeshFilter, we have to rebuild every time we apply deformation, as the original vertices is changing all the time
    struct originalMeshVerts
    {
        public Vector3[] meshVerts;
    }
    originalMeshVerts[] originalMeshData;
    //Randomize positioning amount
    public GameObject contactSparkle;
    public float randomizeVertices = 1f;
    //radius to apply impact
    public float damageRadius = 0.5f;
    //maximum Deformation
    public float maximumDamage = 0.5f;
    //minimum offset to rebuild mesh collider
    float minimumVertDistanceForDamagedMesh = 0.002f;
    //minimum collision Force to deform
    float minimumCollisionForce = 5f;
    //Damage Multiplier
    public float damageMultiplier = 1f;
    public int maximumContactSparkle = 5;
    List<ParticleSystem> contactSparkeList = new List<ParticleSystem>();
    Quaternion rot = Quaternion.identity;
    Vector3 localVector;
    [HideInInspector]
    public bool sleep = true;
    GameObject allContactParticles;
    // Use this for initialization
    void Start()
    {
        // Holds the spark pool under the car so it moves with it.
        allContactParticles = new GameObject(gameObject.name + "All Contact Particles");
        allContactParticles.transform.SetParent(transform);
        allContactParticles.transform.localPosition = Vector3.zero;
        allContactParticles.transform.localRotation = Quaternion.identity;

        //Instantiate particle systems to keep track of all number of contacts
        if (contactSparkle)
        {
            // Builds the pool once with emission off; contacts reuse these instead of spawning new
            // particles.
            for (int i = 0; i < maximumContactSparkle; i++)
            {
               GameObject spark = Instantiate(contactSparkle, this.transform.position, Quaternion.identity);
                spark.transform.SetParent(allContactParticles.transform);
                contactSparkeList.Add(spark.GetComponent<ParticleSystem>());
                    spark.GetComponent<ParticleSystem>().enableEmission = false;
            }
        }
    }
    void OnCollisionEnter(Collision collision)
    {
        //get the local vector of this car based on Collision normal, so we can map the vectors to mesh filters exactly as the meshfilters orient themselves in local space
        if (!useDamage)
            return;
        //create particles
        CollisionParticles(collision.contacts[0].point);
        PlayCrashAudio();
        Vector3 relativeVelocity = collision.relativeVelocity;
        // Scales out the part of the impact along the car's up axis, so landing on or bumping from
        // below dents less.
        relativeVelocity *= 1 - Mathf.Abs(Vector3.Dot(transform.up, collision.contacts[0].normal));
        // cos is how head-on the hit is: 1 when it follows the contact normal, 0 when it glances
        // along the surface.
        float cos = Mathf.Abs(Vector3.Dot(collision.contacts[0].normal, relativeVelocity.normalized));
        // Deforms only when the head-on part reaches minimumCollisionForce; a hit at speed 10 and
        // cos 0.4 gives 4 and is skipped.
        if (relativeVelocity.magnitude * cos >= minimumCollisionForce)
        {
            sleep = false;
            //Supply vectors in local space
            localVector = transform.InverseTransformDirection(relativeVelocity) * (damageMultiplier / 50f);
            //do if only assigned
            if (isDeformable)
            {
                if (deformableMeshFilters.Length == 0)
                {
                    Debug.LogError("还未添加损害变形模型!!!");
                }
                //if no Values in array then load all deformable meshes
                if (originalMeshData == null)
                    LoadOriginalMeshData();

                for (int i = 0; i < deformableMeshFilters.Length; i++)
                {
                    // originalMeshData is indexed like deformableMeshFilters; changing the filter
                    // list after the first hit breaks that match.
                    DeformMesh(deformableMeshFilters[i].mesh, originalMeshData[i].meshVerts, collision, cos, deformableMeshFilters[i].transform, rot);
                }
            }
        }
    }
    void PlayCrashAudio()
    {
        if (isCrashPlayAudio)
        {
            MasterAudio.PlaySound(shakeAudio[Random.Range(0, shakeAudio.Length)]);
        }
    }
    void DeformMesh(Mesh mesh, Vector3[] originalMesh, Collision collision, float cos, Transform meshTransform, Quaternion rot)
    {
        Vector3[] vertices = mesh.vertices;
        foreach (ContactPoint contact in collision.contacts)
        {
            var point = meshTransform.InverseTransformPoint(contact.point);
            for (int i = 0; i < vertices.Length; i++)
            {
                var dist = point - vertices[i];

                // Falloff is linear: at half of damageRadius a vertex moves half of localVector
                // times cos.
                if (dist.magnitude < damageRadius)
                {
                    vertices[i] += rot * ((localVector * ((damageRadius - dist.magnitude) / damageRadius) * cos)
                        + (Random.onUnitSphere * (randomizeVertices / 500)));

                    //check distance from original mesh real quick, we dont want ugly meshes so limit the range
                    if (maximumDamage > 0)
                    {
                        // Clamps each vertex to at most maximumDamage from its original position,
                        // so repeated hits cannot pull it any further.
                        Vector3 distOrig = vertices[i] - originalMesh[i];
                        if (distOrig.magnitude > maximumDamage)
                            vertices[i] = originalMesh[i] + (vertices[i] - originalMesh[i]).normalized * maximumDamage;
                    }
                }
            }
        }

        // The copied array must be assigned back, and normals and bounds recomputed for lighting
        // and culling.
        mesh.vertices = vertices;
        mesh.RecalculateNormals();
        mesh.RecalculateBounds();
    }
    //generate collision particles
    void CollisionParticles(Vector3 contactPoint)
    {
        // Plays the first particle system that is not playing, so a new contact never restarts a
        // running spark.
        for (int i = 0; i < contactSparkeList.Count; i++)
        {
            if (contactSparkeList[i].isPlaying)
                continue;
            contactSparkeList[i].transform.position = contactPoint;
            contactSparkeList[i].enableEmission = true;
            contactSparkeList[i].Play();
            return;
        }
    }
    //fetch original mesh data for each meshfilter
    void LoadOriginalMeshData()
    {
        originalMeshData = new originalMeshVerts[deformableMeshFilters.Length];
        //define each meshVerts array fill it up with original mesh verts
        for (int i = 0; i < deformableMeshFilters.Length; i++)
        {
            // mesh gives this filter its own mesh instance, so the shared asset is left unchanged.
            originalMeshData[i].meshVerts = deformableMeshFilters[i].mesh.vertices;
        }
    }
}

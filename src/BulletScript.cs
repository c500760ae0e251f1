using UnityEngine;

public class BulletScript : MonoBehaviour
{

    public GameObject target;

    public GameObject shieldHit;

    public GameObject explosion;

    public bool isPlayer = true;

    Vector3 targetTransformPosition = new Vector3();

    /// <summary>
    /// Awake runs during Instantiate, so the layer follows isPlayer as set on the prefab. Changing
    /// isPlayer afterwards does not move the bullet to the other layer.
    /// </summary>
    void Awake()
    {
        if (isPlayer)
        {
            this.gameObject.layer = 9; // base_bullet
        }
        else
        {
            this.gameObject.layer = 10;// enemy bullet
        }
        // Bullets on the same side pass through each other.
        Physics.IgnoreLayerCollision(9, 9);
        Physics.IgnoreLayerCollision(10, 10);
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        /* how far bullets move to target */
        float shotSpeed = time.gameTime.getCombatSpeed() * 8 * Time.deltaTime;
        // Distance per frame scales with combat speed, so a speed of 0 stops bullets in place.
        if (target != null)
        {
            transform.position = Vector3.MoveTowards(transform.position, target.transform.position, shotSpeed);
            /* targetTransform stores the location relative to the targeted object so that the bullet
             * still flies past the targeted object. The x distance is added without shifting the y
             * destination so the aim stays the same. */
            float xDist = isPlayer ? 100f : -100f;
            targetTransformPosition = new Vector3(target.transform.position.x + xDist, target.transform.position.y);
        }
        else
        {
            // Until a target has been seen, this point is the origin, so a bullet spawned without
            // a target heads there.
            transform.position = Vector3.MoveTowards(transform.position, targetTransformPosition, shotSpeed);
        }
    }

    void OnCollisionEnter(Collision col)
    {
        // Own-side objects are skipped by a case-sensitive name match.
        if(isPlayer && col.gameObject.name.Contains("player"))
        {
            return;
        }
        if(!isPlayer && col.gameObject.name.Contains("enemy"))
        {
            return;
        }


        // These are raw quaternion components, not Euler angles.
        Quaternion quat = new Quaternion(90, 90, 0, 0);
        // Only names containing "Shield" or "ShipCollision" spawn an effect and destroy the
        // bullet; other hits leave it flying. "Shield" is checked first, so a name containing both
        // counts as a shield hit.
        if (col.gameObject.name.Contains("Shield") || col.gameObject.name.Contains("ShipCollision"))
        {
            if (col.gameObject.name.Contains("Shield"))
            {
                /* Instantiate the shieldHit at the bullets current position then destroy the bullet */
                Instantiate(shieldHit, transform.position, quat);
                Destroy(gameObject);
            }
            else
            {
                /* Instantiate the explosion at the bullets current position then destroy the bullet */
                Instantiate(explosion, transform.position, quat);
                Destroy(gameObject);
            }
        }
    }
}

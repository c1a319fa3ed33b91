/*
 * A bubble that moves in a straight line at Speed, heading roughly toward the world origin. It
 * turns away when it meets another bubble and destroys itself when it touches a wall, spike or
 * shelter. AssignId sets its kind and sprite. From round index 2 on, it may become poisonous, with
 * Id -1 and a negated size value.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider2D))]
[RequireComponent(typeof(Rigidbody2D))]
[RequireComponent(typeof(SpriteRenderer))]
public class Bubble : MonoBehaviour
{
    public float Speed { get; set; }
    /// <summary>
    /// Set in the Inspector. AssignId negates it for poisonous bubbles, so 0.2 becomes -0.2.
    /// </summary>
    [SerializeField] private float _sizeBuf;
    public float SizeBuf => _sizeBuf;

    public int Id { get; private set; }

    [SerializeField] private float poisonousChance = 0.33f;
    [SerializeField] private Sprite[] sprites;

    private Vector3 direction;
    private void Start()
    {
        // With a trigger collider and a kinematic body, contacts only raise OnTriggerEnter2D and
        // never push the bubble; it moves only through its transform in Update.
        GetComponent<BoxCollider2D>().isTrigger = true;
        var rb = GetComponent<Rigidbody2D>();
        rb.isKinematic = true;
        rb.collisionDetectionMode = CollisionDetectionMode2D.Continuous;
        // The spawner calls AssignId right after Instantiate, before Start runs, so the direction
        // is chosen after the id is set.
        direction = GetInitialDirection();
    }

    public void AssignId(int value)
    {
        var spr = GetComponent<SpriteRenderer>();
        //has a chance for this bubble to be poison
        if (GameManager.Instance.GetRound() == 2 && Random.Range(0f, 1f) < poisonousChance)
        {
            // The roll passes when it is below poisonousChance, for example 0.2 < 0.33. A
            // poisonous bubble uses sprite index 2, so sprites needs at least three entries.
            Id = -1;
            spr.sprite = sprites[2];
            _sizeBuf = -SizeBuf;
        }
        else
        {
            Id = value;
            // value indexes sprites directly. BubbleSpawner passes 0 or 1.
            spr.sprite = sprites[value];
        }
    }

    /// <summary>
    /// For example, a bubble at (4,0) gets the base direction (-1,0), then a random turn of up to
    /// 45 degrees either way.
    /// </summary>
    private Vector3 GetInitialDirection()
    {
        // Calculate the direction towards the middle of the screen.
        Vector3 midScreenDirection = (Vector3.zero - transform.position).normalized;

        // Create a random rotation angle between -45 and 45 degrees.
        float angle = Random.Range(-45f, 45f);

        // Apply the rotation to the direction vector.
        return Quaternion.Euler(0f, 0f, angle) * midScreenDirection;
    }

    private void Update()
    {
        // Speed is in units per second, because it is scaled by frame time.
        transform.position += direction * Speed * Time.deltaTime;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        // This bubble bounce off... 🫧×🫧
        if (other.GetComponent<Bubble>() != null)
        {
            BounceOff(other);
        }

        // Both checks run in the same event, so a bubble could bounce and be destroyed in one
        // contact.
        if (other.CompareTag("Wall") || other.CompareTag("Spike") || other.CompareTag("Shelter"))
        {
            DestroyBubble();
        }
    }
    private void DestroyBubble()
    {
        Destroy(gameObject);
    }

    private void BounceOff(Collider2D other)
    {
        // The normal points from the other bubble's centre to this one. Reflect flips the
        // direction across that normal, then a random turn of up to 15 degrees either way is
        // added.
        Vector3 normal = (transform.position - other.transform.position).normalized;
        direction = Vector3.Reflect(direction, normal);
        direction = Quaternion.Euler(0f, 0f, Random.Range(-15f, 15f)) * direction;
    }
}

/*
 * Steers an enemy toward the object tagged Player. Each frame it turns part of the way toward the
 * player and moves along its local up axis. Its speeds are picked at random once, in Start. When
 * it touches an object tagged Enemy, it adds deathValue to the score on the GameController and
 * destroys itself.
 */
using UnityEngine;

public class Enemy : MonoBehaviour
{

    /// <summary>
    /// Added to the Atan2 angle, which is measured from +X. With -90, a player straight to the
    /// right gives rotZ 0 and a rotation of -90, so local up points along +X.
    /// </summary>
    [SerializeField] float rotationOffset = -90f;
    [SerializeField] int deathValue = 1;

    [Header("Start Values")]
    [SerializeField] float minMovSpeed = 1f;
    [SerializeField] float maxMovSpeed = 2f;
    [SerializeField] float minRotSpeed = 1f;
    [SerializeField] float maxRotSpeed = 2f;
    [SerializeField] float movementSpeed;
    [SerializeField] float rotateSpeed;
    Transform target;
    void Start()
    {
        target = GameObject.FindGameObjectWithTag("Player").transform;

        //Get random movement values
        if (maxMovSpeed != 0)
        {
            movementSpeed = Random.Range(minMovSpeed, maxMovSpeed);
        }
        if (maxRotSpeed != 0)
        {
            rotateSpeed = Random.Range(minRotSpeed, maxRotSpeed);
        }
    }
    
    void Update()
    {
        Vector3 difference = target.position - transform.position;
        float rotZ = Mathf.Atan2(difference.y,difference.x) * Mathf.Rad2Deg;
        
        //Face player
        Quaternion rotation = Quaternion.Euler(new Vector3(0,0,rotZ + rotationOffset));
        // The Lerp fraction comes from the frame time, so turning eases in. For example, with
        // rotateSpeed 1.5 and deltaTime 0.016, each frame closes about 2.4% of the remaining
        // angle.
        transform.rotation = Quaternion.Lerp(transform.rotation, rotation, rotateSpeed * Time.deltaTime);

        
        //Move forwards
        transform.Translate(Vector3.up * movementSpeed * Time.deltaTime);

    }


    private void OnTriggerEnter2D(Collider2D coll)
    {

        //If collides with other enemy
        if (coll.tag == "Enemy")
        {
            //Add to score and destroy self
            GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>().AddScore(deathValue);
            Destroy(this.gameObject);
        }
    }
}

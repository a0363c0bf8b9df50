/*
 * Eases the player toward the latest touch or held-mouse point at a rate set by lerpSpeed.
 * GameController calls SetColor to tint the sprite and the particle trail.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    [SerializeField] float lerpSpeed;
    [SerializeField] ParticleSystem particleTrail;

    Vector3 newPos;
    // Update is called once per frame
    void Update()
    {
        if (Input.touchCount > 0)
        {
            newPos = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
        }
        // This is checked after touch, so a held mouse button wins when both are present.
        if (Input.GetMouseButton(0))
        {
            newPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        }

        //Keep Z Position Constant
        newPos.z = 0;

        // newPos is kept between frames, so the player keeps drifting to the last point after
        // release.
        transform.position = Vector3.Lerp(transform.position, newPos, lerpSpeed * Time.deltaTime);
    }

    //Set Color for particles
    public void SetColor(Color _color)
    {
        GetComponent<SpriteRenderer>().color = _color;
        ParticleSystem.MainModule _main = particleTrail.main;
        _main.startColor = _color;
    }
}

/*
 * Spins the propeller about its local Z axis each frame, at a speed set by the root Helicopter's
 * powerValue.
 */
using UnityEngine;

public class Airscrew : MonoBehaviour
{

    Helicopter helicopter;
    public float maxSpeed = 2000;

    void Start()
    {
        if (transform.root.GetComponent<Helicopter>() != null)
        {
            helicopter = transform.root.GetComponent<Helicopter>();
        }
    }
    float nowSpeed;
    // Update is called once per frame
    void Update()
    {
        // powerValue 0.5 gives 0.55 × 2000 = 1100 degrees per second; from about 0.91 upward the
        // propeller runs at maxSpeed.
        nowSpeed = Mathf.Clamp(helicopter.powerValue * 1.1f, 0, 1) * maxSpeed;
        transform.Rotate(0, 0, nowSpeed * Time.deltaTime);
    }
}

using UnityEngine;

public class PlanetRotate : PlanetComponent
{

    public float Speed = 1.0f;
    // === public varibles


    // === Functions

    // === UnityJobs
    void Start()
    {
        base.Start();
    }

    // Update is called once per frame
    void Update()
    {
        // The rotation is in degrees per second, scaled by the world speed, so it pauses when that
        // speed is 0.
        transform.Rotate(0.0f, 0.0f, 1.0f * Time.deltaTime * Speed * planet.gameController.CurrentWorldSpeed);
    }
}

using UnityEngine;

// 粒子特效播放

[RequireComponent(typeof(ParticleSystem))]
public class ParticaleAnimator : MonoBehaviour
{
    double lastTime;
    ParticleSystem particle;

    void Awake()
    {
        particle = GetComponent<ParticleSystem>();
    }

    // Use this for initialization
    void Start()
    {
        // Seeding here keeps the first frame from simulating all time since launch.
        lastTime = Time.realtimeSinceStartup;
    }

    // Update is called once per frame
    void Update()
    {
        float t = Time.realtimeSinceStartup - (float)lastTime;
        // Steps by real elapsed time, so Time.timeScale, including a pause at 0, does not slow the
        // effect. Passing false keeps it from restarting.
        particle.Simulate(t, true, false);
        lastTime = Time.realtimeSinceStartup;
    }
}

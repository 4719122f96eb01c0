/*
 * Keeps a particle system moving while time is frozen or the player is slowed, advancing it by
 * real elapsed time each frame.
 */
using UnityEngine;

public class UnpauseParticleSystem : MonoBehaviour
{

    private float _timeAtLastFrame;
    private ParticleSystem _particleSystem;
    private float _deltaTime;

    public void Start()
    {
        _timeAtLastFrame = Time.realtimeSinceStartup;
        _particleSystem = gameObject.GetComponent<ParticleSystem>();

        _deltaTime = Time.realtimeSinceStartup - _timeAtLastFrame;
    }

    public void Update()
    {
        // Real time ignores Time.timeScale, so about 0.016 s still passes per frame at 60 fps even
        // when timeScale is 0.
        _deltaTime = Time.realtimeSinceStartup - _timeAtLastFrame;
        _timeAtLastFrame = Time.realtimeSinceStartup;

        if (Player.getInstance.isSlow || Time.timeScale == 0)
        {
            _particleSystem.Simulate(_deltaTime, false, false);
            _particleSystem.Play();
        }
    }
}

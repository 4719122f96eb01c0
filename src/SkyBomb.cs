/*
 * A falling bomb that follows a target. It keeps its own height while matching the target's
 * horizontal position. When it hits the ground, the scene or an enemy, it freezes, explodes
 * through the parent EnemyBomb and is destroyed after two seconds.
 */
using UnityEngine;

public class SkyBomb : MonoBehaviour {
    private Transform m_selfTransform;
    private Vector3 m_selfVec;
    private EnemyBomb m_bomb;
    public AudioClip m_clip;
    public Rigidbody m_body;
    public Transform m_TargetTransform;

    void Start () {
        m_selfTransform = this.transform;
        m_selfVec = m_selfTransform.position;
        m_bomb = this.GetComponentInParent<EnemyBomb> ();
        // Overwrites any inspector value with this object's own Rigidbody.
        m_body = this.GetComponent<Rigidbody>();

        // The clip plays quietly, at volume 0.05, only when the "audioMusic" setting is 0.
        if (PlayerPrefs.GetInt ("audioMusic") == 0) {
            AudioSource audio = this.GetComponent<AudioSource>();
            audio.clip = m_clip;
            audio.volume = 0.05f;
            audio.Play();
        }
    }

    void Update () {
        if (m_TargetTransform != null) {
            // Only x and z follow the target. y keeps the current height, so the physics fall is
            // preserved.
            m_selfVec.x = m_TargetTransform.position.x;
            m_selfVec.z = m_TargetTransform.position.z;
            m_selfVec.y = m_selfTransform.position.y;
            m_selfTransform.position = m_selfVec;
        }
    }

    void OnTriggerEnter(Collider collider) {
        if (collider.tag == "SceneDi" ||
            collider.tag == "Enemy" ||
            collider.tag == "SceneTu" ||
            collider.tag == "SceneJin") {
            // Freezing the body stops further falling before the explosion.
            m_body.isKinematic = true;
            m_bomb.Explode(null,true);
            m_bomb.m_destoryTime = 0.5f;
            Destroy (this.gameObject, 2f);
        }
    }
}

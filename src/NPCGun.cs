/*
 * Holds an NPC weapon's stats and caches every child particle system plus the first audio source
 * and light. effectDisplayTime comes from the inspector fire interval in Awake, and the effect
 * methods only toggle the light.
 */
using UnityEngine;

public class NPCGun : MonoBehaviour {

    public int damagePerShot;
    public int clipCount;
    public float timeBetweenBullets;
    public int allBulletCount;
    public int bulletCount;

    
    /// <summary>
    /// Defaults to 200 clips unless set in the inspector.
    /// </summary>
    public int clips = 200;
    float timer;
    public ParticleSystem[] gunParticles;                   
    public AudioSource gunAudio;
    Light gunLight;                                     
    public float effectDisplayTime;

    public bool Active = true;

    void Awake() {
        gunParticles = GetComponentsInChildren<ParticleSystem>();
        gunAudio = GetComponentInChildren<AudioSource>();
        gunLight = GetComponentInChildren<Light>();
        effectDisplayTime = timeBetweenBullets + 0.05f;
    }

    

    public void EnableEffects() {
        gunLight.enabled = true;
    }

    public void DisableEffects() {
        gunLight.enabled = false;
    }

    public void SetActive(bool active) {
        Active = active;
        this.gameObject.SetActive(active);
    }

   
}

using UnityEngine;

/// <summary>
/// The beacon the defence stage protects. Its health shows on GameManager.beaconHealth, and at 0 the
/// run is over, as when the player dies.
/// </summary>
public class BeaconManager : MonoBehaviour
{
    public int startingHealth;
    public int currentHealth;
    bool isDead;

    void Start()
    {
        currentHealth = startingHealth;
        GameManager.Instance.beaconHealth.text = currentHealth.ToString();
    }

    public void TakeDamage(int amount)
    {
        if (isDead)
        {
            return;
        }

        currentHealth -= amount;
        GameManager.Instance.beaconHealth.text = currentHealth.ToString();

        if (currentHealth <= 0)
        {
            isDead = true;
            GameManager.Instance.state = GAME_STATE.OVER;
            GameManager.Instance.fptController.enabled = false;
            GameManager.Instance.showGameOverMessage();
        }
    }
}

/*
 * Tracks a maximum (Health) and a current value (health), subtracts damage on each hit, and
 * updates an optional fill bar. When the current value reaches zero or below, it marks Dead and
 * sends OnDeath to every component on the object.
 */
using UnityEngine;
using UnityEngine.UI;

public enum HitType
{
    DAMAGE
}
[System.Serializable]
public class HitPacket
{
    public int Damage=0;
    public HitPacket(int dmg)
    {
        Damage = dmg;
    }
}
[System.Serializable]
public class HitPacketAdvance
{
}
public class HealthManager : MonoBehaviour
{

    public GameObject HealthBarPrefab;
    public Image HealthBar;
    /// <summary>
    /// Health is the maximum set in the inspector; health is the running value, copied from it in
    /// Start.
    /// </summary>
    public float Health, health;
    [HideInInspector]
    public bool Dead = false;

    // Use this for initialization
    void Start()
    {
        if (HealthBarPrefab)
        {
            GameObject barInstance = Instantiate(HealthBarPrefab);
            // The spawned bar is parented to this object 2 units above its origin.
            barInstance.transform.parent = transform;
            barInstance.transform.localPosition = new Vector3(0, 2, 0);
            HealthBar = barInstance.GetComponent<CharacterHealthBarUI>().Bar;
        }

        health = Health;
    }
    public void OnHit()
    {
        health -= 10;
        if (HealthBar)
            HealthBar.fillAmount = health / Health;
        if(health <= 0)
        {
            Dead = true;
            // Sent again on every hit at or below zero; ReactionController's isdead guard ignores
            // repeats.
            gameObject.SendMessage("OnDeath", SendMessageOptions.DontRequireReceiver);
        }
    }
    public void OnHit(HitPacket hitpack)
    {
        health -= hitpack.Damage;
        if (HealthBar)
            HealthBar.fillAmount = health / Health;
        if (health <= 0)
        {
            Dead = true;
            gameObject.SendMessage("OnDeath", SendMessageOptions.DontRequireReceiver);
        }
    }
    public void FireBallHit(int dmg)
    {
        print("got hit");
        gameObject.SendMessage("StartFollow", SendMessageOptions.DontRequireReceiver);
        OnHit(new HitPacket(dmg));
    }
    public void ApplyDamage(float damage)
    {
        // The cast truncates, so 9.8 damage deals 9.
        OnHit(new HitPacket((int)damage));
    }
    public bool CallDead()
    {
        if(health <= 0)
        {
            return true;
        }
        return false;
    }
}

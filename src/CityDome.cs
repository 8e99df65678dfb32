/*
 * Shields a city and marks itself on the controller at start. Incoming colliders are sorted by tag
 * into ones it ignores, ones it absorbs and ones that deal damage. While damaged, it regains
 * health in steps of 25 every domeRegen seconds.
 */
using UnityEngine;
using System.Collections;

public class CityDome : PlayerHealth {

    private float nextRegen;
    public int domeRegen = 10;


    protected override void Start()
    {
        base.Start();
        cityController.existingDome = true;
        nextRegen = Time.time + domeRegen;
    }

    protected override void OnTriggerEnter2D(Collider2D other)
    {

        // Bullets and flak shells are destroyed on contact and deal no damage.
        if (other.tag == "Bullet" || other.tag == "FlakShell")
        {
            Destroy(other.gameObject);
        }
        else if(other.tag == "Flak" || other.tag == "LaserBolt" || other.tag == "Ground")
        {
            return;
        }else if (other.tag == "Beam"){
            // A beam reports the hit to the AlienScanner two parents above it, then deals 100
            // damage after 0.8 seconds.
            other.transform.parent.parent.GetComponent<AlienScanner>().BeamHit();
            StartCoroutine(DelayDamage(100));
        }
        else
        {

            TakeDamage(25);
        }
    }

    IEnumerator DelayDamage(int damage){
        yield return new WaitForSeconds(0.8f);
        TakeDamage(damage);
    }

    public override void UpdateHealth()
    {
        base.UpdateHealth();
        if (health <= 0 && cityController.existingDome)
        {
            cityController.existingDome = false;
            cityController.ConsoleDestroyMessage("dome");
        }
    }

    private void Update(){
        // At full health the timer keeps being pushed forward, so regeneration begins domeRegen
        // seconds after the first hit.
        if (health == 100)
        {
            nextRegen = Time.time + domeRegen;
        }
        if (Time.time > nextRegen)
        {
            // A dome at 5 or below does not regenerate and needs CheckDome; at 95 or above no step
            // is taken. Example: 50 becomes 75 after one interval.
            if (health > 5 && health < 95)
            {
                nextRegen = Time.time + domeRegen;
                health += 25;
                UpdateHealth();
            }
        }
    }








}

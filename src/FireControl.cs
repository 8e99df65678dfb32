/*
 * Runs a city's turret. Each physics step it turns the turret ball toward the reticle. On Fire it
 * spawns the projectile prefab, taking speed, cooldown and power cost from GameController
 * according to that prefab's tag. CityController.Fire checks PowerUsage before calling Fire and
 * deducts power only when Fire returns true. The destroy and repair overrides keep
 * cityController.existingTurret in line with the turret's state.
 */
using UnityEngine;

public class FireControl : PlayerHealth {

    public GameObject cannonMuzzle;
    public GameObject turretBall;
    public GameObject reticle;
    public GameObject projectile;

    public GameObject gunsmoke;

    public Vector3 turretBallAngle;

    /// <summary>
    /// Time.time before which Fire refuses to shoot; each shot sets it to the current time plus the
    /// fire rate for its projectile type.
    /// </summary>
    public float nextFire;
    private Rigidbody2D tbRigid2D;

    protected override void Start()
    {
        base.Start();
        tbRigid2D = turretBall.GetComponent<Rigidbody2D>();
        cityController.existingTurret = true;
    }

    void Update () {

    }

    void FixedUpdate()
    {

        turretBallAngle = reticle.transform.position - turretBall.transform.position;
        // Example: a reticle straight above the ball gives 90 - 180 = -90 degrees.
        float angle = Mathf.Atan2(turretBallAngle.y, turretBallAngle.x) * Mathf.Rad2Deg - 180; //turn the angle in degrees
        tbRigid2D.MoveRotation(angle);

    }
  

   virtual public bool Fire()
    {
        // Returns false while cooling down or at zero health, which tells CityController to spend
        // no power.
        if (Time.time < nextFire || health <= 0)
        {
            return false;
        }
        // A flak shell gets no velocity here; it is handed its start point, the reticle position
        // as it is at this moment, and a speed.
        if (projectile.tag == "FlakShell")
        {
            GameObject newShell = Instantiate(projectile, cannonMuzzle.transform.position, Quaternion.identity) as GameObject;
            newShell.GetComponent<FlakShell>().startLoc = cannonMuzzle.transform.position;
            newShell.GetComponent<FlakShell>().endLoc = reticle.transform.position;
            newShell.GetComponent<FlakShell>().projectileSpeed = GameController.instance.projectileSpeedFlak;
            newShell.GetComponent<FlakShell>().stillMoving = true;
            nextFire = Time.time + GameController.instance.fireRateFlak;
        }
        else
        {
            Vector2 bulletAngle = (reticle.transform.position - cannonMuzzle.transform.position);
            //This handles the new bullet's spawn and trajectory, and fire rate changes based on which power is selected
            GameObject newBullet = Instantiate(projectile, cannonMuzzle.transform.position, Quaternion.identity) as GameObject;
            Rigidbody2D newBulletRigidbody = newBullet.GetComponent<Rigidbody2D>();

            // A laser bolt uses the laser speed and rate; any other tag uses the cannon settings.
            // Normalizing the direction makes the speed independent of the reticle's distance.
            if (projectile.tag == "LaserBolt")
            {
                newBulletRigidbody.velocity = bulletAngle.normalized * GameController.instance.projectileSpeedLaser;
                nextFire = Time.time + GameController.instance.fireRateLaser;
            }
            else
            {
                newBulletRigidbody.velocity = bulletAngle.normalized * GameController.instance.projectileSpeedCannon;
                nextFire = Time.time + GameController.instance.fireRateCannon;
            }
            newBullet.transform.rotation = turretBall.transform.rotation; //maintain the same rotation angle as turret
        }
        // Only flak shells and bullets leave smoke, and the smoke is parented to the muzzle so it
        // stays with the barrel.
        if (projectile.tag == "FlakShell" || projectile.tag == "Bullet"){
            GameObject newSmoke = Instantiate(gunsmoke, cannonMuzzle.transform.position, Quaternion.identity) as GameObject;
            newSmoke.transform.SetParent(cannonMuzzle.transform);
        }

        return true;



    }

    /// <summary>
    /// Sets the animator's health parameter directly instead of calling base.UpdateHealth. The
    /// destroy branch runs only at health exactly 0 and only once until RepairBlock sets the flag
    /// again.
    /// </summary>
    public override void UpdateHealth()
    {
        animator.SetInteger("health", health);
        if (health == 0 && cityController.existingTurret)
        {
            cityController.existingTurret = false;
            animator.SetTrigger("explode");
            cityController.ConsoleDestroyMessage("turret");
        }
    }

    protected override void OnTriggerEnter2D(Collider2D other)
    {
        // The turret ignores every projectile tag, the ground and beams; any other collider costs
        // 25 health.
        if (other.tag == "Bullet" || other.tag == "LaserBolt" ||
            other.tag == "FlakShell" || other.tag == "Flak" ||
            other.tag == "Ground" || other.tag == "Beam")
        {
            return;
        }
        else
        {
            TakeDamage(25);
        }
    }

    /// <summary>
    /// Any tag other than FlakShell or LaserBolt is charged at the cannon cost.
    /// </summary>
    public int PowerUsage(){
        if (projectile.tag == "FlakShell")
        {
            return GameController.instance.powerUsageFlak;
        }else if (projectile.tag == "LaserBolt")
        {
            return GameController.instance.powerUsageLaser;
        }
        return GameController.instance.powerUsageCannon;
    }

    /// <summary>
    /// Restores existingTurret, also when called through a PlayerHealth reference.
    /// </summary>
    public override void RepairBlock()
    {
        base.RepairBlock();
        cityController.existingTurret = true;
    }

}

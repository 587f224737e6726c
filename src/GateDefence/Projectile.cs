/*
 * Moves a projectile toward its target and resolves the hit by time or distance, not by collision.
 * Fire sets the damage, the remaining travel distance and the target. LateUpdate then steps toward
 * the target each frame. When the lifetime or distance runs out, it deals damage once. If health
 * then drops to zero, it credits CurManager with the unit's kill price, and it deactivates itself
 * instead of being destroyed. OnEnable resets the spawn time, so a reactivated object starts a
 * fresh lifetime.
 */
using UnityEngine;
using GateDefence.Managers;
using GateDefence.Unit;
using GateDefence.Managers.UI;

namespace GateDefence
{
    public class Projectile : MonoBehaviour
    {
        public Transform target;

        [SerializeField]
        private float dist;
        [SerializeField]
        private float speed = 10.0f;

        [SerializeField]
        private float lifeTime = 20.0f;
        private int damage = 1;

        private float mSpawnTime;
        private Transform mCachedTransform;
        private GameObject mCachedGameObject;

        /// <summary>
        /// Must be set before a kill, since the kill price is added to its Money.
        /// </summary>
        public PlayerManager CurManager { get; set; }
        public float Speed
        {
            get { return speed; }
            set { speed = value; }
        }
        public float LifeTime
        {
            get { return lifeTime; }
            set { lifeTime = value; }
        }
        public float Dist
        {
            get { return dist; }
            set { dist = value; }
        }
        void OnEnable()
        {
            mCachedTransform = transform;
            mCachedGameObject = gameObject;
            mSpawnTime = Time.time;
        }
        void LateUpdate()
        {
            // A target that was destroyed or cleared ends the flight with no damage.
            if (!target)
            {
                mCachedGameObject.SetActive(false);
                return;
            }

            Vector3 aimPos = (target.position - mCachedTransform.position).normalized;
            // The lift is added after normalising, so the step is a bit longer than speed and aims
            // above the target's origin.
            aimPos.y += 0.5f;
            mCachedTransform.position += aimPos * speed * Time.deltaTime;
            // Counts down by nominal speed, not the actual step length; dist 5 at speed 10 ends in
            // about 0.5 s.
            dist -= speed * Time.deltaTime;

            // Whichever comes first ends the flight, and the hit is applied in the same frame.
            if (Time.time > mSpawnTime + lifeTime || dist < 0)
            {
                IDamagable tar = target.GetComponent<IDamagable>();
                if (tar != null)
                {
                    tar.TakeDamage(damage);
                    if (tar.CurrentHealth <= 0)
                    {
                        Unit.Unit unit = target.GetComponent<Unit.Unit>();
                        if (unit)
                        {
                            CurManager.Money += unit.PriceForKiling;
                            if (CurManager.IsPlayer)
                            {
                                UIManager.instance.UpdateInfo();
                            }
                        }
                        target = null;
                    }
                }
                mCachedGameObject.SetActive(false);
            }
        }
        /// <summary>
        /// Order relative to activation does not matter, since OnEnable resets only the spawn time
        /// and cached references.
        /// </summary>
        public void Fire(int damage, float targetDistance, Transform damagable)
        {
            this.damage = damage;
            dist = targetDistance;
            target = damagable;
        }
    }
}

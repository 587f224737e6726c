/*
 * Base class for one AI action on a player. The controller calls InitializeBehaviour once to bind
 * the PlayerManager on the same object. On each decision step it asks every behaviour for
 * GetWeight and runs Execuite on the winner.
 */
using GateDefence.Managers;
using UnityEngine;

namespace GateDefence.AI
{
    public abstract class AIBehaviour : MonoBehaviour
    {
        public float WeightMultypiler
        {
            get
            {
                return weightMultypiler;
            }
            set
            {
                weightMultypiler = value;
            }
        }

        public float TimePassed
        {
            get
            {
                return timePassed;
            }
            set
            {
                timePassed = value;
            }
        }

        [SerializeField]
        float weightMultypiler = 1f;
        [SerializeField]
        float timePassed;

        /// <summary>
        /// Null until InitializeBehaviour runs, and both abstract methods in subclasses depend on
        /// it.
        /// </summary>
        protected PlayerManager player;

        public void InitializeBehaviour()
        {
            player = GetComponent<PlayerManager>();
        }

        public abstract float GetWeight();

        public abstract void Execuite();
    }
}

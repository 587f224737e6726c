/*
 * Utility-style AI chooser for a computer player. Start collects every AIBehaviour on the object
 * and initializes it. Every Frequency seconds, LateUpdate scores each behaviour as its weight
 * times its multiplier plus random noise up to Confusion. It then executes the single highest
 * scorer.
 */
using GateDefence.Managers;
using GateDefence.ScriptableObjects;
using System.Collections.Generic;
using UnityEngine;

namespace GateDefence.AI
{
    [DisallowMultipleComponent]
    public class AIController : MonoBehaviour
    {
        [HideInInspector]
        public List<AIBehaviour> AIBehavioures;

        public float Confusion
        {
            get
            {
                return confusion;
            }
            set
            {
                confusion = value;
            }
        }

        public float Frequency
        {
            get
            {
                return frequency;
            }
            set
            {
                frequency = value;
            }
        }

        [SerializeField]
        float confusion = 0.3f, frequency = 1f;
        [SerializeField]
        bool debugAI;

        float mWaited;

        void Start()
        {
            // Only non-player sides keep the AI; Destroy takes effect after this frame, so the
            // rest of Start still runs.
            if (GetComponent<PlayerManager>().IsPlayer)
                Destroy(this);

            var behaviours = GetComponents<AIBehaviour>();

            foreach(var behaviour in behaviours)
            {
                AIBehavioures.Add(behaviour);
                behaviour.InitializeBehaviour();
            }
        }

        void LateUpdate()
        {
            mWaited += Time.deltaTime;
            // Time accumulates across frames until one full interval has passed, so there is at
            // most one decision per interval.
            if (mWaited < Frequency) return;

            string text = string.Empty;

            // Starting at float.MinValue means the first behaviour always becomes the candidate,
            // even with a negative score.
            float curWeight = float.MinValue;
            AIBehaviour curBehaviour = null;

            foreach (var behaviour in AIBehavioures)
            {
                // Adds the whole interval, for example about 1 second at the default frequency,
                // not just this frame's delta.
                behaviour.TimePassed += mWaited ;
                // Example: a weight of 1 with multiplier 1 and confusion 0.3 scores between 1 and
                // 1.3, while a weight of 0 scores at most 0.3, so the noise can only reorder close
                // scores.
                float weight = (behaviour.GetWeight() * behaviour.WeightMultypiler) + Random.Range(0f, Confusion);

                if(debugAI)
                {
                    text += behaviour.GetType().Name + ": " + weight + "\n";
                    Debug.Log(text);
                }

                // A strict comparison keeps the earlier behaviour on an exact tie.
                if (weight > curWeight)
                {
                    curWeight = weight;
                    curBehaviour = behaviour;
                }
            }

            curBehaviour.Execuite();
            // Resetting only after acting restarts the interval from the moment of this decision.
            mWaited = 0;

            
        }
    }
}

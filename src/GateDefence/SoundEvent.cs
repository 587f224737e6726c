/*
 * Plays clips from an inspector-set list as one-shot sounds at this object's position at volume 2,
 * either by index or by random choice.
 */
using UnityEngine;

namespace GateDefence
{
    public class SoundEvent : MonoBehaviour
    {
        [SerializeField]
        private AudioClip[] Clips;

        private Transform mTransform;

        private void Start()
        {
            mTransform = transform;
        }

        public void PlayClip(int index)
        {
            AudioSource.PlayClipAtPoint(Clips[index], mTransform.position, 2.0f);
        }
        public void PlayClipRandom(int minRange, int maxRange)
        {
            // The integer Random.Range excludes maxRange, so (0, 3) picks index 0, 1 or 2.
            AudioSource.PlayClipAtPoint(Clips[Random.Range(minRange, maxRange)], mTransform.position, 2.0f);
        }
    }
}

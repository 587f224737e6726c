/*
 * Holds a unit index and shows its icon; Initialize sets both, and until it runs Id reads 0.
 */
using UnityEngine;
using UnityEngine.UI;

namespace GateDefence.Managers.UI
{
    // Кнопка выбора улучшаемого юнита
    public class UpgradeUnitButton : MonoBehaviour
    {
        [SerializeField]
        private Image icon;

        private byte id;

        public byte Id
        {
            get { return id; }
        }

        public void Initialize(byte id, Sprite sprite)
        {
            this.id = id;
            icon.sprite = sprite;
        }
    }
}

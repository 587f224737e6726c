/*
 * Battle HUD that shows only the player's gold; Start draws it once and PlayerManager.Money calls
 * UpdateInfo on every change to the player's gold.
 */
using UnityEngine;
using UnityEngine.UI;

namespace GateDefence.Managers.UI
{
    // Интерфейс боя
    public class UIManager : MonoBehaviour
    {
        public static UIManager instance;

        [SerializeField]
        private Text money;

        private void Awake()
        {
            instance = this;
        }

        private void Start()
        {
            UpdateInfo();
        }

        // Обновление золота игрока
        public void UpdateInfo()
        {
            money.text = "*Gold*" + GameManager.instance.FindPlayer(true).Money;
        }
    }
}

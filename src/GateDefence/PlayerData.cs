/*
 * Serializable profile of one player: name, icon, money, experience, the experience needed for the
 * next level, and level. The fields are private but serialized, so Unity can store them, and plain
 * properties read and replace them without extra logic. Money is held as a Protected_Int rather
 * than a plain int.
 */
using UnityEngine;
using WelneRo.Protection;

namespace GateDefence
{
    [System.Serializable]
    public class PlayerData
    {
        [SerializeField]
        string playerName;

        [SerializeField]
        Texture2D playerIcon;

        [SerializeField]
        Protected_Int money;

        [SerializeField]
        int expirience, nextLevelExp;

        /// <summary>
        /// Stored as a byte, so the level ranges from 0 to 255.
        /// </summary>
        [SerializeField]
        byte level;

        public string PlayerName
        {
            get
            {
                return playerName;
            }

            set
            {
                playerName = value;
            }
        }

        public Texture2D PlayerIcon
        {
            get
            {
                return playerIcon;
            }

            set
            {
                playerIcon = value;
            }
        }

        /// <summary>
        /// A compound update such as Money += n calls this getter and then this setter, replacing
        /// the whole stored value.
        /// </summary>
        public Protected_Int Money
        {
            get
            {
                return money;
            }

            set
            {
                money = value;
            }
        }

        public int Expirience
        {
            get
            {
                return expirience;
            }

            set
            {
                expirience = value;
            }
        }

        public int NextLevelExp
        {
            get
            {
                return nextLevelExp;
            }

            set
            {
                nextLevelExp = value;
            }
        }

        public byte Level
        {
            get
            {
                return level;
            }

            set
            {
                level = value;
            }
        }
    }
}

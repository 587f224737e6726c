/*
 * Loads the tab-separated table once in Awake into a dictionary keyed by each row's first cell;
 * GetLocalizedString returns the cell from the column chosen by SetCurrentLanguage, or the key
 * itself when the key is missing.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GateDefence.Managers
{
    // Локализация: строки из Resources/Localization (ключ, English, Russian через табуляцию)
    public class LocalizeManager : MonoBehaviour
    {
        public static LocalizeManager instance;

        private Dictionary<string, string[]> strings = new Dictionary<string, string[]>();

        /// <summary>
        /// Column 0 is the key, so 1 is the first language and stays the default until
        /// SetCurrentLanguage runs.
        /// </summary>
        private int column = 1;

        private void Awake()
        {
            instance = this;
            string[] lines = Resources.Load<TextAsset>("Localization").text.Split('\n');
            foreach (string line in lines)
            {
                // Trimming \r handles Windows line endings; rows with fewer than three cells are
                // skipped so both language columns exist, and a repeated key keeps its last row.
                string[] cells = line.TrimEnd('\r').Split('\t');
                if (cells.Length > 2)
                {
                    strings[cells[0]] = cells;
                }
            }
        }

        // Русский для русской системы, для остальных английский
        public void SetCurrentLanguage(SystemLanguage language)
        {
            column = language == SystemLanguage.Russian ? 2 : 1;
        }

        public string GetLocalizedString(string key)
        {
            string[] cells;
            return strings.TryGetValue(key, out cells) ? cells[column] : key;
        }
    }
}

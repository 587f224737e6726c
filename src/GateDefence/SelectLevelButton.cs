using GateDefence.Managers;
using UnityEngine;
using UnityEngine.UI;

namespace GateDefence
{
    public class SelectLevelButton : MonoBehaviour
    {
        public string LevelName { get; set; } // Уровень, который мы будем загружать

        public int LevelID { get; set; } // Айди этого уровня 
   
        // Ссылка на компонент textMesh
        [SerializeField] private Text text;
        [SerializeField] private Image difficultImage;

        // Иконки сложности уровня
        [SerializeField]
        private Sprite easy, medium, hard; 

        // Получение информации об лвл и его сложности. Обновляется в LevelManager. 
        public void UpdateData(string levelName, int levelID, Difficult difficult)
        {
            LevelName = levelName;
            LevelID = levelID;
            text.text = $"{levelID}"; // Текст с номером лвл

            switch (difficult)
            {
                case Difficult.EASY:
                    difficultImage.sprite = easy;
                    break;
                case Difficult.MEDIUM:
                    difficultImage.sprite = medium;
                    break;
                case Difficult.HARD:
                    difficultImage.sprite = hard;
                    break;
            }
        }

        // Загрузка определнного левела
        public void LoadLevel()
        {
            LevelManager.instance.LoadLevel(LevelName, LevelID);
        }
    }
}

using UnityEngine;
using UnityEngine.Events;
using System.Collections.Generic;

namespace GateDefence.Managers.UI
{
    public class WindowManager : MonoBehaviour
    {
        [SerializeField] 
        private WindowType[] windows;

        // Таблица хэша - где ключ - это имя окна, а значение - сам объект типа окна
        private Dictionary<string, WindowType> windowsHashTable = new Dictionary<string, WindowType>();

        #region MonoBehaviour
        // Создание таблицы хэша
        private void Start()
        {
            CreateHashTable();
        }

        private void LateUpdate()
        {
            // Если нажата клавиша esc - закрыть всё и открыть основное окно
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                CloseAllWindows();
                windows[0].WindowOpen();
            }
        }

        // Создание таблицы хэша
        private void CreateHashTable()
        {
            // Происходит заполнение таблицы, описанной вверху
            foreach (WindowType window in windows)
            {
                windowsHashTable.Add(window.WindowName, window);
            }
        }
        #endregion

        #region Functions
        // Закрытие всех окон при вызове функции
        public void CloseAllWindows()
        {
            foreach (WindowType window in windows)
            {
                window.WindowClose();
            }
        }

        // Закрытие определенного окна, фильтруется по имени
        public void CloseWindow(string windowName)
        {
            windowsHashTable[windowName].WindowClose();
        }

        // Закрытие всех окон и открытие определенного, фильтруется по имени
        public void OpenWindowAndCloseAll(string windowName)
        {
            CloseAllWindows();
            windowsHashTable[windowName].WindowOpen();
        }

        // Открытие определенного окна, фильтруется по имени
        public void OpenWindow(string windowName)
        {
            windowsHashTable[windowName].WindowOpen();
        }
        #endregion

        [System.Serializable]
        public class WindowType
        {
            [SerializeField]
            private string windowName; // Имя окна

            public string WindowName
            {
                get { return windowName; }
            }

            [SerializeField]
            private UnityEvent onWindowOpen;    // Ивенты на открытие окна

            [SerializeField]
            private UnityEvent onWindowClose;   // и на его закрытие

            public void WindowClose()
            {
                if (onWindowClose != null)
                {
                    onWindowClose.Invoke();
                }
            }

            public void WindowOpen()
            {
                if (onWindowOpen != null)
                {
                    onWindowOpen.Invoke();
                }
            }
        }
    }
}

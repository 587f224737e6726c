using System.Collections;
using UnityEngine;
using GateDefence.Managers;
using GateDefence.Managers.UI;

namespace GateDefence.Unit
{
    public abstract class Unit : MonoBehaviour, IDamagable, IAttackable
    {
        public enum UnitState
        {
            IDLE, // Состояние бездействия
            MOVE, // Состояние перемещения
            ATTACK // Состояние атаки врага 
        }

        #region Fields
        [SerializeField]
        protected UnitState state; // Текущее состояние юнита

        [SerializeField]
        private PlayerManager curManager; // Ссылка на менеджер, которому он принадлежит

        [SerializeField]
        private Transform target; // Текущая цель юнита

        [SerializeField]
        private Animator anim; // Ссылка на аниматор

        [SerializeField]
        private GameObject deadPrefab; // Префаб трупа юнита

        [SerializeField]
        private int currentHealth; // Текущее здоровье

        [SerializeField]
        private int maxHealth; // Максимальное здоровье

        [SerializeField]
        private int minDamage; // Минимальный урон юнита

        [SerializeField]
        private int maxDamage; // Максимальный урон юнита

        [SerializeField]
        private float attackRadius; // Радиус атаки

        [SerializeField]
        private float searchRadius; // Радиус обнаружения

        [SerializeField]
        [Header("Unit Characteristics")]
        private float speed = 1; // Скорость

        #endregion
        // Кэширование transform'a
        private Transform mCachedTransform;

        // Кэширование gameObject'a
        private GameObject mCachedGameObject;
        #region Properties

        // Цена за убийство юнита
        public int PriceForKiling { get; set; }

        // Текущий таргет юнита
        public Transform CurrentTarget
        {
            get { return target; }
            set { target = value; }
        }

        // Аниматор
        public Animator Anim
        {
            get { return anim; }
        }

        // Принадлежность юнита к менеджеру вражеских/дружеских юнитов
        public PlayerManager CurManager
        {
            get { return curManager; }
            set { curManager = value; }
        }

        // Кэширование transform'a
        public Transform CachedTransforn
        {
            get { return mCachedTransform; }
        }

        // Кэширование gameObject'a
        public GameObject CachedGameObject
        {
            get { return mCachedGameObject; }
        }

        // Радиус обнаружения юнита
        public float SearchRadius
        {
            get { return searchRadius; }
        }

        // Радиус его атаки
        public float AttackRadius
        {
            get { return attackRadius + UnityEngine.Random.Range(-0.5f, 0.5f); }
        }

        // Текущее здоровье
        public int CurrentHealth
        {
            get { return currentHealth; }
            set { currentHealth = value; }
        }

        // Макс. здоровье
        public int MaxHealth
        {
            get { return maxHealth; }
        }

        // Скорость юнита
        public float Speed
        {
            get { return speed; }
        }

        // Урон юнита, который рандомно генерируется между минимальным и максимальным
        public int Damage
        {
            get { return UnityEngine.Random.Range(minDamage, maxDamage + 1); }
        }

        // Индекс юнита в массиве AllUnits менджера, которому он принадлежит
        protected int index { get; set; }

        #endregion
        // Метод установки состояния
        public void Set_State(UnitState state)
        {
            this.state = state;
        }

        // Получения состояния
        public UnitState Get_State()
        {
            return state;
        }
        #region MonoBehaviour

        public virtual void Start()
        {
            // Кэширование трансформа и геймобжекта
            mCachedTransform = transform;
            mCachedGameObject = gameObject;

            // Скорость перемещения юнита варьируется (супер олде-рандом :> )
            speed = speed + UnityEngine.Random.Range(-0.03f, 0.05f);

            if (curManager && !curManager.IsPlayer)
            {
                CachedTransforn.rotation = Quaternion.Euler(Vector3.up * 180);
            }

            if (!anim)
            {
                anim = GetComponent<Animator>();
                if(!anim)
                {
                    anim = GetComponentInChildren<Animator>();
                    if (!anim)
                    {
                        enabled = false;
                        throw new System.NullReferenceException("Компонент Animator отстуствует на объекте, вырубаю скрипт");
                    }                   
                }
            }
        }

        // Получение урона 
        public void TakeDamage(int damage)
        {
            currentHealth -= damage; // Получение урона
            if (currentHealth <= 0) // Если здоровье ушло в отрицательку - юнит умирает
            {
                if (curManager) // Если юнит принадлежит там......Если нет - задумайтесь
                {
                    curManager.AllUnits.Remove(CachedTransforn); // Удаление из массива юнитов менеджера
                }
                Destroy(mCachedGameObject); // Попрощайся с жизнью
            }
        }

        // Данная функция просматривает массив врагов в поиске ближайщей цели
        protected void CheekTarget()
        {
            // Если менеджер пуст или врагов нет, уходим в ретрит
            if (!curManager || curManager.AllEnemyes.Count == 0)
            {
                return;
            }

            // Если цель не найдена, то она бесконечно далеко
            float minDist = float.PositiveInfinity;

            // Перебираю всех врагов
            foreach (Transform enemy in curManager.AllEnemyes)  
            {               
                if (enemy) // Если враг существует
                {
                    // Найти дистанцию до него
                    float distance = Vector2.Distance(CachedTransforn.position, enemy.position);
                    if (distance < minDist && distance < searchRadius) // Если дистанция меньше наименьшей и в радиусе обнаружения
                    {
                        minDist = distance;
                        target = enemy;
                    }
                }
            }
        }

        // Установка параметров
        public void SetParametrs(UnitsCharacteristics parametrs)
        {
            currentHealth = maxHealth = parametrs.Hp;
            minDamage = parametrs.MinDamage;
            maxDamage = parametrs.MaxDamage;
        }

        private void OnDestroy()
        {
            GameManager.instance.RemoveUnit(CachedTransforn, curManager); // Удаление юнита
            if (CurrentHealth <= 0 && deadPrefab) // При смерти появляется небольшой труп как подтвержение смерти :(
                Instantiate(deadPrefab, CachedTransforn.position, CachedTransforn.rotation);

        }
        #endregion

        #region Abstract
        // Каждый юнит должен описать для себя данные, независимые от дочерних классов
        public abstract IEnumerator UpdateBehaviour(); // Обновление юнита по состоянию
        public abstract void OnAttack(); // Атака юнита
        #endregion

    }
}

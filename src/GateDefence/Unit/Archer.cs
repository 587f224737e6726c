using System.Collections;
using WelneRo.Patterns;
using WelneRo.Utils;
using UnityEngine;

namespace GateDefence.Unit
{
    // Стрелок - первый и наиболее универсальный юнит. Наносит средний урон
    // Дистанция атаки - средняя
    // Скорость ходьбы - медленная
    public class Archer : Unit
    {
        [SerializeField]
        [Space(15)]
        private GameObject arrow; // Префаб стрелы

        [SerializeField]
        private Transform arrowInstancePoint; // Хранит координаты точки выстрела

        public override void Start()
        {
            base.Start();
            PoolManager.instance.CreatePool(arrow, 100); // Создаю пул объекта arrow на 100 экземпляров
            StartCoroutine(UpdateBehaviour()); // Начинается main-функция объекта UpdateBahaviour
        }

        public override IEnumerator UpdateBehaviour()
        {
            while (true)
            {
                // Если менеджер существует - возьми индекс очередности юнита  :)
                if (CurManager)
                {
                    index = CurManager.AllUnits.IndexOf(CachedTransforn);
                }

                Anim.SetFloat("Speed", Speed); // Менять скорость анимации

                CheekTarget(); //Находит таргет для юнита

                // Если состояние идол
                switch (state)
                {
                    case UnitState.IDLE:
                        Anim.SetBool("Move", false);

                        // Если этот юнит централен по списку(ближайший к началу уровня) 
                        //      или
                        // Другие объекты:
                        // Если занят пространствам больше радиуса, указанного вручную 
                        // и этот объект централен по списку(ближайший к началу уровня) 
                        // переходим в состояние MOVE
                        if (index == 0 || (index != 0 && 
                            Utils.IsRangeHigh(CachedTransforn.position, CurManager.AllUnits[index - 1].position,
                            2.5f)))
                        {
                            Set_State(UnitState.MOVE);
                        }

                        // Если таргет существует и расстояние до него близкое, переходим в состояние ATTACK
                        if (CurrentTarget && Utils.IsRangeLow(CachedTransforn.position, CurrentTarget.position, 
                            AttackRadius))
                        {
                            Set_State(UnitState.ATTACK);
                        }
                        break;
                    // Состояние перемещения
                    case UnitState.MOVE:
                        // Если этот юнит централен по списку(ближайший к началу уровня) 
                        //      или
                        // Другие объекты:
                        // Если занят пространствам больше радиуса, указанного вручную 
                        // и этот объект централен по списку(ближайший к началу уровня) 
                        // двигаемся вперёд
                        if (index == 0 || (index != 0 && Utils.IsRangeHigh(CachedTransforn.position, CurManager.AllUnits[index - 1].position, 2.5f)))
                        {
                            Anim.SetBool("Move", true);
                            CachedTransforn.Translate(Vector2.right * Speed * Time.deltaTime);
                        }
                        else Set_State(UnitState.IDLE); // в ином случае, - идём к следующему состоянию активации, но неактивируемся


                        // Если таргет существует и расстояние близкое, переходим в состояние ATTACK
                        if (CurrentTarget && Utils.IsRangeLow(CachedTransforn.position, CurrentTarget.position, AttackRadius))
                        {
                            Set_State(UnitState.ATTACK);
                        }
                        break;
                    // Состояние атаки 
                    case UnitState.ATTACK:
                        // Если таргета нет или он дальше радиуса атаки, переходим в неактивное состояние
                        if (CurrentTarget == null || Utils.IsRangeHigh(CachedTransforn.position, CurrentTarget.position, AttackRadius))
                        {
                            Set_State(UnitState.IDLE);
                        }
                        else
                        {
                            Anim.SetBool("Move", false); // Меняем анимацию на идл
                            Anim.SetTrigger("Attack");   // и запускаем триггер атаки
                        }
                        break;
                }
                yield return new WaitForFixedUpdate();
            }            
        }
    
        // Атака юнита
        public override void OnAttack()
        {
            if (!CurrentTarget)
            {
                return;
            }

            // Получение дистанции до таргета
            float distance = Vector3.Distance(CachedTransforn.position, CurrentTarget.position);
            
            // Появление стрелы
            Projectile projectile = PoolManager.instance.ReuseGameObject(arrow, arrowInstancePoint.position, arrowInstancePoint.rotation).GetComponent<Projectile>();
            // Парамерты, такие как урон, 
            projectile.CurManager = CurManager;
            projectile.Fire(Damage, distance, CurrentTarget);
        }
    }
}

namespace GateDefence
{
    // Всё, что может атаковать (вызывается из события анимации атаки)
    public interface IAttackable
    {
        void OnAttack();
    }
}

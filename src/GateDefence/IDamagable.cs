namespace GateDefence
{
    // Всё, что может получать урон
    public interface IDamagable
    {
        int CurrentHealth { get; }

        void TakeDamage(int damage);
    }
}

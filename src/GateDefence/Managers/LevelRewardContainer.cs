namespace GateDefence.Managers
{
    // Награда за выигранный бой, которую заберёт главное меню
    public static class LevelRewardContainer
    {
        public static int ExpReward;
        public static int MoneyReward;
    }
}

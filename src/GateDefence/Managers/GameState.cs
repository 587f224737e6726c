namespace GateDefence.Managers
{
    public enum GameState
    {
        inGame, // Идёт бой
        gameOver // Бой окончен
    }
}

/*
 * Level difficulty; Game.Levels casts level indexes 0, 1 and 2 to these in declared order.
 */
namespace GateDefence
{
    public enum Difficult
    {
        EASY,
        MEDIUM,
        HARD
    }
}

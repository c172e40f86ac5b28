namespace VikingTales.Common.Model {
  internal class Mechanics {
    /// <summary>
    /// The game starts with the rage bar full at 100.
    /// </summary>
    public const int RageStart = 100;
    public const int RageOnTurn = 0;
    /// <summary>
    /// Only Rolana gains rage each turn; the other characters gain none.
    /// </summary>
    public const int RageOnTurnRolana = 3;
    // after hit, rage rises by 10
    public const int RageOnHit = 10;
    // after hitted, rage rises by 0
    public const int RageOnGetHit = 0;
    // if there is enemy around, rage rises by 3 for each enemy
    public const int RagePerSurroundingEnemy = 3;
    // after using the orb, rage bar becomes +5 filled
    public const int RageForOrbOfRage = 5;
  }
}

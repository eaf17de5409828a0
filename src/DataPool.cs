/// <summary>
/// Data kept between the battle and the panels that follow it.
/// </summary>
public class DataPool : Singleton<DataPool>
{
    public class BattleData
    {
        /// <summary>The player's last battle ended with the player the last one left.</summary>
        public bool theLastOne;
    }

    public BattleData battleData = new BattleData();
}

/// <summary>
/// Bonus event kinds, as the "eventType" numbers of the login answer's "event" list.
/// </summary>
public enum BonusEventType
{
    EXPLORE_GOLD = 1,
    EXPLORE_EXP = 2,
    PRODUCTION_COIN = 3,
    FUEL_NORMAL = 4,
    FUEL_RARE = 5,
    FUEL_UNIQUE = 6,
}

/// <summary>
/// The match modes. The number is the pairType sent to the server (ranked play sends 10) and the
/// activity match id (3 timed, 5 the 5v5 match, 9 battle royale).
/// </summary>
public enum EModeType
{
    eOneUnlimited = 0,
    eTeamUnlimited = 1,
    eTeamLimited = 2,
    eOneLimited = 3,
    e5V5Limited = 5,
    eOneUnlimitedNew = 6,
    eOneUnlimitedRoomNew = 7,
    eOneUnlimitedAddition = 8,
    eBattleRoyale = 9,
    eQualifying = 10,
}

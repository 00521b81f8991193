/// <summary>Which jackpots a jackpot list shows: the slot games' or the fish games'.</summary>
public enum LIST_JACKPOT_TYPE
{
    SLOT,
    FISHING
}

/// <summary>The places a banner can stand; JackpotConfigs.BannerConfigs holds one config per place.</summary>
public enum EBannerType
{
}

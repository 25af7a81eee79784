//--- Classes ---

/// <summary>
/// The item states of a game (GameState.ItemStates, GameDataClass.Scripts). Nothing reads a member
/// of it.
/// </summary>
internal sealed class ExchangeGroup
{
};

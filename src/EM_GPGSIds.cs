/// <summary>
/// Holds string constants for achievements, events and one leaderboard, so callers refer to a field
/// instead of repeating the literal. Each value is its field name upper-cased, with _ID appended.
/// </summary>
public static class EM_GPGSIds
{
    /// <summary>
    /// The attack and defend achievements each come in six tiers: a single success, then 10, 20,
    /// 50, 100 and 200, with one constant per tier.
    /// </summary>
    public const string achievement_20_successful_defends = "ACHIEVEMENT_20_SUCCESSFUL_DEFENDS_ID";
    /// <summary>
    /// Event identifiers carry the event_ prefix. There are two: hops rescued and fox breaches.
    /// </summary>
    public const string event_hop_hops_rescued = "EVENT_HOP_HOPS_RESCUED_ID";
    /// <summary>
    /// The maxed_out achievements cover four things: board size, fox, spikes and defending slots.
    /// </summary>
    public const string achievement_maxed_out_board_size = "ACHIEVEMENT_MAXED_OUT_BOARD_SIZE_ID";
    public const string achievement_20_successful_attacks = "ACHIEVEMENT_20_SUCCESSFUL_ATTACKS_ID";
    public const string achievement_10_successful_defends = "ACHIEVEMENT_10_SUCCESSFUL_DEFENDS_ID";
    public const string achievement_successful_defend = "ACHIEVEMENT_SUCCESSFUL_DEFEND_ID";
    public const string achievement_maxed_out_fox = "ACHIEVEMENT_MAXED_OUT_FOX_ID";
    public const string achievement_hello_world = "ACHIEVEMENT_HELLO_WORLD_ID";
    public const string achievement_10_successful_attacks = "ACHIEVEMENT_10_SUCCESSFUL_ATTACKS_ID";
    /// <summary>
    /// This is the only leaderboard constant, for games won.
    /// </summary>
    public const string leaderboard_games_won = "LEADERBOARD_GAMES_WON_ID";
    public const string achievement_successful_attack = "ACHIEVEMENT_SUCCESSFUL_ATTACK_ID";
    public const string achievement_maxed_out_spikes = "ACHIEVEMENT_MAXED_OUT_SPIKES_ID";
    public const string achievement_hop_hop_rescued = "ACHIEVEMENT_HOP_HOP_RESCUED_ID";
    public const string achievement_50_successful_defends = "ACHIEVEMENT_50_SUCCESSFUL_DEFENDS_ID";
    public const string achievement_gotta_go_fast = "ACHIEVEMENT_GOTTA_GO_FAST_ID";
    public const string achievement_50_successful_attacks = "ACHIEVEMENT_50_SUCCESSFUL_ATTACKS_ID";
    public const string achievement_100_successful_attacks = "ACHIEVEMENT_100_SUCCESSFUL_ATTACKS_ID";
    public const string achievement_hop_bottom = "ACHIEVEMENT_HOP_BOTTOM_ID";
    public const string achievement_200_successful_defends = "ACHIEVEMENT_200_SUCCESSFUL_DEFENDS_ID";
    public const string achievement_100_successful_defends = "ACHIEVEMENT_100_SUCCESSFUL_DEFENDS_ID";
    public const string achievement_200_successful_attacks = "ACHIEVEMENT_200_SUCCESSFUL_ATTACKS_ID";
    public const string event_fox_breaches = "EVENT_FOX_BREACHES_ID";
    public const string achievement_maxed_out_defending_slots = "ACHIEVEMENT_MAXED_OUT_DEFENDING_SLOTS_ID";
}

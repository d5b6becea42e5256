/// <summary>
/// 動物狀態
/// </summary>
public enum AnimalState
{
    /// <summary>
    /// Idel has value 0, so an unassigned AnimalState reads as Idel.
    /// </summary>
    Idel,
    FollowWorry,
    Treat,
    Cure,
    FollowHappy,
    Deny,
    DenyHappy,
}

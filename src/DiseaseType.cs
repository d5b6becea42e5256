/// <summary>
/// 疾病種類
/// </summary>
public enum DiseaseType
{
    /// <summary>
    /// WholeInWing has value 0, the default of an unassigned DiseaseType.
    /// </summary>
    WholeInWing,
    Wound,
    Flea,
    Cold,
    Bump,
    Sunburn,
    StomacheAche,
    BrokenBones,
    Sting,
}

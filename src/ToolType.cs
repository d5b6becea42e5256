/// <summary>
/// 工具種類
/// </summary>
public enum ToolType
{
    Bandage,
    Candy,
    Comb,
    CoolPack,
    Cotton,
    FleaShampoo,
    Apple,
    Glasses,
    Hat,
    Medicine,
    Needle,
    NoseSpray,
    Plaster,
    Scarf,
    SunburnBalm,
    Thermometer,
    Tissue,
    Water,
    XRay,
    Sock,
    Tweezers,
    Onion,
    Snail,
    Fly,
    Beetle,
    Carrot,
    /// <summary>
    /// NUM_TOOL's value, 26, equals the number of entries before it, so it is a count and not a
    /// tool.
    /// </summary>
    NUM_TOOL,
}

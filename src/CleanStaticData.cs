/// <summary>
/// 清理靜態資料
/// </summary>
public class CleanStaticData 
{
    /// <summary>
    /// Resets static state that otherwise outlives a scene; LoadAnimalPrefab calls this in Awake
    /// before spawning the animal.
    /// </summary>
    public static void Clean()
    {
        EatNoseSpray.Count = 0;
        TreatTool.TouchTable.Clear();
    }
}

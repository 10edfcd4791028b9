namespace IDComponent.AppResource
{
    /// <summary>Where the enumeration of a backup set stands, as the backup screens show it.</summary>
    public enum EnumOperationType
    {
        Initialize,
        Starting,
        InProgress
    }
}

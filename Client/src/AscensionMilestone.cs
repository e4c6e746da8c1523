/// <summary>
/// Byte enum of six members, numbered zero to five in declaration order.
/// </summary>
public enum AscensionMilestone : byte
{
    Title50,
    Aura100,
    Title150,
    Aura200,
    Title250,
    Aura300
}

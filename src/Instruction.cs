
/// <summary>
/// Pairs an instruction ID with a delay, assigned in the level builder.
/// </summary>
[System.Serializable]
public class Instruction
{
    public string instructionID;
    public float delay;
}

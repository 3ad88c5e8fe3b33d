/// <summary>
/// Typing speed of a dialogue line; dialogue files give it as 0, 1 or 2.
/// </summary>
public enum EDialogueSpeed
{
    Slow,
    Medium,
    Fast
}

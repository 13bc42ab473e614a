/// <summary>
/// The child that must not be tapped (tag "Child"): tapping it ends the game. It falls at the
/// mode's speed and leaves at the bounds, as MotherChildBOSS does.
/// </summary>
public class ChildBOSS : MotherChildBOSS
{
}

/// <summary>
/// The child zombie a mother leaves when she is tapped (tag "ChildZombie"). It falls at the
/// mode's speed and leaves at the bounds, as MotherChildBOSS does.
/// </summary>
public class ChildZombieBoss : MotherChildBOSS
{
}

/*
 * Members start with an underscore because C# names cannot begin with a digit.
 */
namespace ObraNor
{
    public enum DelayTimer{
        _30Minute,
        _1Day,
        _3Days
    }
}

// Stand-in for the LeanTween plug-in: only delayedCall, which runs the action once after that
// much scaled time on the engine stand-in's clock.
public static class LeanTween
{
    public static void delayedCall(float delayTime, System.Action callback) => UnityEngine.UnityHost.After(delayTime, callback);
}

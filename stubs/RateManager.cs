// Stand-in for the ObraNor rate-prompt plug-in: showing the prompt prints it and counts it.
namespace ObraNor
{
    public class RateManager
    {
        public static RateManager Instance { get; } = new RateManager();
        public int shown;

        public void Show()
        {
            shown++;
            UnityEngine.Debug.Log("Rate prompt stand-in: shown");
        }
    }
}

using UnityEngine;

/// <summary>
/// The lucky wheel's coin account: coins from the wheel's video and from coin purchases are added
/// to Score.coinScore and saved under "coinScore".
/// </summary>
public class FortuneWheelManager : MonoBehaviour
{
    public static FortuneWheelManager instancelucky = null;

    void Awake()
    {
        instancelucky = this;
    }

    public void RewardCoins(int coins)
    {
        Score.coinScore += coins;
        PlayerPrefs.SetInt("coinScore", Score.coinScore);
    }
}

using UnityEngine;

/// <summary>
/// Spends the stat points earned by levelling up (slot3.tStats) on the stats of slot3.
/// </summary>
public class StatsMenu : MonoBehaviour {

    public UILabel pointsLabel;
    public UILabel[] statLabels;

    void OnEnable() {
        Show();
    }

    /// <summary>
    /// Adding spends a point when one is left; removing takes one back from that stat.
    /// </summary>
    public void AddStat(StatType type, bool add) {
        byte[] stats = StPlayer.slot3.stats;
        int i = (int)type;
        if (add) {
            if (Spent() < StPlayer.slot3.tStats) {
                stats[i]++;
            }
        }
        else if (stats[i] > 0) {
            stats[i]--;
        }
        StSaveLoad.Save(Slot.Stats, true);
        Show();
    }

    int Spent() {
        int spent = 0;
        foreach (byte stat in StPlayer.slot3.stats) {
            spent += stat;
        }
        return spent;
    }

    void Show() {
        pointsLabel.text = (StPlayer.slot3.tStats - Spent()).ToString();
        for (int i = 0; i < statLabels.Length; i++) {
            statLabels[i].text = StPlayer.slot3.stats[i].ToString();
        }
    }
}

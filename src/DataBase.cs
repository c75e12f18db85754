using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The game's texts in the player's language (Resources/texts.txt) and the data of the level
/// being played (Resources/levels.txt).
/// </summary>
public class DataBase : MonoBehaviour {

    public SystemLanguage osLang;

    // Loose conditions of the level: "moves", "bbombs", "pool8s", "voodieBallons" (int; -1 when
    // the level does not use it, 0 when it has run out).
    public Hashtable looseConditions = new Hashtable();
    public List<int> goalIds = new List<int>();
    public List<int> goalAmounts = new List<int>();
    public TGame.mode gameMode = TGame.mode.NORMAL;
    public int towerHealt = 10;
    public bool nextLevelAvalible = false;

    Dictionary<string, string[]> texts;

    void Awake() {
        osLang = Application.systemLanguage;
    }

    public string getInGameText(string key) {
        return getText(key);
    }

    public string getGUI_Text(string key) {
        return getText(key);
    }

    /// <summary>
    /// English, or Spanish when the system language is Spanish; an unknown key gives itself.
    /// </summary>
    string getText(string key) {
        if (texts == null) {
            loadTexts();
        }
        string[] text;
        if (!texts.TryGetValue(key, out text)) {
            return key;
        }
        return osLang == SystemLanguage.Spanish ? text[1] : text[0];
    }

    // Lines: key<TAB>English<TAB>Spanish. Empty lines and lines starting with # are skipped.
    void loadTexts() {
        texts = new Dictionary<string, string[]>();
        foreach (string line in readLines("texts")) {
            string[] fields = line.Split('\t');
            texts[fields[0]] = new string[] { fields[1], fields[2] };
        }
    }

    /// <summary>
    /// Reads the level's loose conditions, goals, mode and tower health. A level missing from the
    /// file plays the nearest level listed below it.
    /// </summary>
    public void loadLevel(int level) {
        string[] found = null;
        int foundLevel = 0;
        nextLevelAvalible = false;
        // Lines: level, mode, moves, bbombs, pool8s, voodieBallons, towerHealt, goals (id:amount,...)
        foreach (string line in readLines("levels")) {
            string[] fields = line.Split('\t');
            int lineLevel = int.Parse(fields[0]);
            if (lineLevel <= level && lineLevel >= foundLevel) {
                found = fields;
                foundLevel = lineLevel;
            }
            if (lineLevel == level + 1) {
                nextLevelAvalible = true;
            }
        }

        gameMode = (TGame.mode)System.Enum.Parse(typeof(TGame.mode), found[1]);
        looseConditions = new Hashtable();
        looseConditions["moves"] = int.Parse(found[2]);
        looseConditions["bbombs"] = int.Parse(found[3]);
        looseConditions["pool8s"] = int.Parse(found[4]);
        looseConditions["voodieBallons"] = int.Parse(found[5]);
        towerHealt = int.Parse(found[6]);

        goalIds = new List<int>();
        goalAmounts = new List<int>();
        foreach (string goal in found[7].Split(',')) {
            string[] pair = goal.Split(':');
            goalIds.Add(int.Parse(pair[0]));
            goalAmounts.Add(int.Parse(pair[1]));
        }
        Debug.Log("Level " + level + " loaded from level " + foundLevel + " (" + gameMode + ", " + goalIds.Count + " goals)");
    }

    /// <summary>
    /// Sets one hint per goal of the level and hides the hints left over.
    /// </summary>
    public void mapWinConditions(HintsManager hintsManager) {
        for (int i = 0; i < hintsManager.m_hintsArray.Length; i++) {
            Hint hint = hintsManager.m_hintsArray[i];
            if (i < goalIds.Count) {
                // Id and amount go in before the hint wakes, so its Awake keeps it shown.
                hint.m_id = goalIds[i];
                hint.m_amount = goalAmounts[i];
                hint.gameObject.SetActive(true);
                hint.set(goalIds[i], goalAmounts[i]);
            }
            else {
                hint.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// True while more achievements are unlocked ("AchievementsUnlocked") than claimed
    /// ("AchievementsClaimed").
    /// </summary>
    public bool availableAchievementReward() {
        return PlayerPrefs.GetInt("AchievementsUnlocked") > PlayerPrefs.GetInt("AchievementsClaimed");
    }

    List<string> readLines(string resource) {
        List<string> lines = new List<string>();
        foreach (string raw in Resources.Load<TextAsset>(resource).text.Split('\n')) {
            string line = raw.TrimEnd('\r');
            if (line.Trim().Length > 0 && !line.StartsWith("#")) {
                lines.Add(line);
            }
        }
        return lines;
    }
}

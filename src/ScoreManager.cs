/*
 * Keeps the run's score and combo. AddScore multiplies points by the current combo level's
 * multiplier, incrementHits climbs through comboLevels as hits build up, and ResetComboLevels
 * drops back to level 0. Update eases the shown score toward the real one. Awake loads a
 * high-score target and friends' scores; AddScore shows a slam text once per beaten target and
 * registers score achievements outside the editor. OnDestroy writes the longest combo and best
 * score through EncryptionManager when they improve, and scoring and combo calls do nothing once
 * NewGameManager reports a loss.
 */
using UnityEngine;

/// <summary>
/// One step of the combo ladder: after requiredHitsForNextLevel hits at this level, incrementHits
/// moves to the next entry, whose multiplier then scales AddScore.
/// </summary>
[System.Serializable]
public class ComboLevel {
    public string LevelName;
    public int multiplier;
    public int requiredHitsForNextLevel;
}

/// <summary>
/// A named score; Awake fills an array of these from AndroidAchievements, and AddScore compares the
/// run's score against each scoreValue.
/// </summary>
[System.Serializable]
public class ScoreData {
    public string userName;
    public int scoreValue;
}


public class ScoreManager : MonoBehaviour {

    /// <summary>
    /// Set in Awake and cleared in OnDestroy.
    /// </summary>
    public static ScoreManager instance; //one score manager

    public ComboMeter comboMeter;
    public UILabel scoreLabel;
    public UILabel comboLabel;
    public UISlamText slamTextLabel;
    public AudioClip[] comboLevelUpClips;
    public float[] comboLevelUpClipsVolume;
    public AudioClip comboLostClip;
    public AudioClip maxComboClip;
    public float comboLostClipVolume = 1f;
    public float maxComboClipVolume = 1f;
    public ComboLevel[] comboLevels;

    private int currentLevel; //combo level
    private int score;
    /// <summary>
    /// Trails score and is moved toward it a step at a time in Update.
    /// </summary>
    private int displayedScore; //used to ease the display
    /// <summary>
    /// Reset to 0 on every level change, so it counts only the hits made at the current level.
    /// </summary>
    private int currentHits; //hits for current level combo
    /// <summary>
    /// Counts the whole unbroken streak and is zeroed only by ResetComboLevels.
    /// </summary>
    private int currentCombo;
    /// <summary>
    /// Updated only when a combo is reset or the object is destroyed, so it leaves out the streak
    /// still running.
    /// </summary>
    private int longestCombo;

    //Android stuff
    private bool[] friendScoreReported;
    /// <summary>
    /// The score that triggers the new-high-score slam text; zero or less turns that text off.
    /// </summary>
    private int leaderboardScore;
    /// <summary>
    /// Only ever set to true here, so the high-score text plays at most once per ScoreManager.
    /// </summary>
    private bool highScoreReported;
    private ScoreData[] friendsScores;

    private EncryptionManager encryptionManager;

    // Constants
    protected const string SCORE_1000 = "ACHIEVEMENT_ID_SCORE_1000";
    protected const string SCORE_5000 = "ACHIEVEMENT_ID_SCORE_5000";
    protected const string SCORE_20000 = "ACHIEVEMENT_ID_SCORE_20000";
    protected const string MULTIPLIER = "ACHIEVEMENT_ID_MULTIPLIER";

    /// <summary>
    /// The scene must hold an object named Encryption Manager with an EncryptionManager component,
    /// and comboLevels needs at least one entry because level 0 is forced to a multiplier of 1.
    /// </summary>
    void Awake() {
        encryptionManager = GameObject.Find("Encryption Manager").GetComponent<EncryptionManager>();
        instance = this;
        currentLevel = 0;
        score = 0;
        displayedScore = 0;
        currentHits = 0;
        comboLevels[0].multiplier = 1; //it should be already set lol
        if(scoreLabel) {
            scoreLabel.text = score.ToString();
        }
        if(comboLabel) {
            comboLabel.text = "X1";
        }

        // With AndroidAchievements present, friends' scores and the player's score come from it;
        // friendScoreReported is built only when that array is non-null, which matches the null
        // check in AddScore.
        if(AndroidAchievements.instance) {
            friendsScores = AndroidAchievements.instance.GetScoreValues();
            if(friendsScores != null) {
                friendScoreReported = new bool[friendsScores.Length];
                for(int i = 0; i < friendScoreReported.Length; i++) {
                    friendScoreReported[i] = false;
                }
            }


            // The locally stored best is taken when it is above the leaderboard score (zero or less
            // when there is none), so the high-score banner aims at the higher of the two.
            leaderboardScore = AndroidAchievements.instance.GetPlayerScore();
            //old high score
            if(PlayerPrefs.HasKey("BestScore")) {
                if(encryptionManager.GetEncryptedItem(EncryptionManager.EncryptedItems.BESTSCORE) > leaderboardScore) {
                    leaderboardScore = encryptionManager.GetEncryptedItem(EncryptionManager.EncryptedItems.BESTSCORE);
                }
            }
        }
        else {
            //null them out (lights)
            friendsScores = null;
            
            // Without a BestScore key leaderboardScore stays 0, and AddScore's leaderboardScore >
            // 0 test then keeps the high-score text off for a first game.
            if(PlayerPrefs.HasKey("BestScore")) {
               
                leaderboardScore = encryptionManager.GetEncryptedItem(EncryptionManager.EncryptedItems.BESTSCORE);
            }
        }
    }

    /// <summary>
    /// Shows displayedScore, then moves it up by the gap divided by 30, rounded up, so a step is at
    /// least 1 until it meets score. E.g. score 300 from 0: shows 0 and moves to 10, then the gap
    /// of 290 gives ceil(9.67) = 10, so 20. If score falls below displayedScore this block is
    /// skipped, and only SetScore writes the label.
    /// </summary>
    void Update() {
        if(displayedScore <= score) {
            scoreLabel.text = displayedScore.ToString();
            displayedScore += (int)Mathf.Ceil((score - displayedScore) / 30f);
            if(displayedScore > score) { displayedScore = score; }
        }
    }

    /// <summary>
    /// Folds the running streak into longestCombo first, so a game that ends mid-combo still
    /// counts. Each value is written when its PlayerPrefs key is missing or the stored value is
    /// beaten.
    /// </summary>
    void OnDestroy() {
        if(currentCombo > longestCombo) {
            longestCombo = currentCombo;
        }

        if(!PlayerPrefs.HasKey("LongestCombo") || longestCombo > encryptionManager.GetEncryptedItem(EncryptionManager.EncryptedItems.LONGESTCOMBO)) {
            encryptionManager.SetEncryptedItem(EncryptionManager.EncryptedItems.LONGESTCOMBO, longestCombo);
        }

        if(!PlayerPrefs.HasKey("BestScore") || score > encryptionManager.GetEncryptedItem(EncryptionManager.EncryptedItems.BESTSCORE)) {
            encryptionManager.SetEncryptedItem(EncryptionManager.EncryptedItems.BESTSCORE, score);
        }

        // Drops the clip, label and instance references once the object is gone.
        for(int i = 0; i < comboLevelUpClips.Length; i++) {
            comboLevelUpClips[i] = null;
        }
        maxComboClip = null;
        comboLostClip = null;
        slamTextLabel = null;
        instance = null;
    }

    /// <summary>
    /// Adds value times the current multiplier, e.g. 50 at a multiplier of 3 adds 150. Achievements
    /// are skipped when running in the macOS or Windows editor.
    /// </summary>
    public void AddScore(int value) {
        if(!NewGameManager.instance || !NewGameManager.instance.GetLost()) {
            int previousScore = score;
            score += value * comboLevels[currentLevel].multiplier;
            if(AndroidAchievements.instance && Application.platform != RuntimePlatform.OSXEditor && Application.platform != RuntimePlatform.WindowsEditor) {
                // Each threshold is checked on its own, so a single jump past several thresholds
                // unlocks all of them, e.g. 900 to 6000 registers SCORE_1000 and SCORE_5000.
                if(previousScore < 1000 && score >= 1000) {
                    AndroidAchievements.instance.RegisterAchievementIfNotComplete(SCORE_1000, 0);
                }
                if(previousScore < 5000 && score >= 5000) {
                    AndroidAchievements.instance.RegisterAchievementIfNotComplete(SCORE_5000, 0);
                }
                if(previousScore < 20000 && score >= 20000) {
                    AndroidAchievements.instance.RegisterAchievementIfNotComplete(SCORE_20000, 0);
                }
            }

            if(leaderboardScore > 0 && score > leaderboardScore && !highScoreReported) {
  
                if(slamTextLabel != null)  {
                    slamTextLabel.playSlamText(Localization.instance.Get("NewHighScore"), 1, false);
                }
                highScoreReported = true;
            }

            // Friends whose entry is null or whose scoreValue is zero or less are skipped. Each
            // friend is reported once, and several friends beaten by one call each play their own
            // slam text.
            if(friendsScores != null && friendsScores.Length > 0) {
				for(int i = 0; i < friendsScores.Length; i++) {
					if(friendsScores[i] != null && score > friendsScores[i].scoreValue && !friendScoreReported[i] && friendsScores[i].scoreValue > 0) {
						
						if(slamTextLabel != null) {
							slamTextLabel.playSlamText("You beat " + friendsScores[i].userName + "'s score!", 1, false);
						}
						friendScoreReported[i] = true;
					}
				}
            }
            
        }
    }

    /// <summary>
    /// Both counters rise on every hit, but level changes happen only below the top level. E.g.
    /// with requiredHitsForNextLevel 5 at level 0, the fifth hit moves to level 1, resets
    /// currentHits to 0 and clears the meter.
    /// </summary>
    public void incrementHits() {
        if(!NewGameManager.instance || !NewGameManager.instance.GetLost()) {
            currentHits++;
            currentCombo++;
            if(currentLevel < comboLevels.Length - 1) { //check to see if a new level reached and if there's potentially a higher combo level
                if(currentHits >= comboLevels[currentLevel].requiredHitsForNextLevel) {
                    currentLevel++;
                    currentHits = 0;
                    comboMeter.ClearCircle();
                    comboLabel.text = "X" + comboLevels[currentLevel].multiplier;
                    if(currentLevel == comboLevels.Length - 1) {
                        if(maxComboClip) {
                            MusicManager.instance.PlaySoundClip(maxComboClip, maxComboClipVolume);
                        }
                    }
                    else {
                        // comboLevelUpClipsVolume is read at the same random index, so it must be
                        // at least as long as comboLevelUpClips.
                        int index = Random.Range(0, comboLevelUpClips.Length);
                        if(comboLevelUpClips[index]) {
                            MusicManager.instance.PlaySoundClip(comboLevelUpClips[index], comboLevelUpClipsVolume[index]);
                        }
                    }

                    if(AndroidAchievements.instance && Application.platform != RuntimePlatform.OSXEditor && Application.platform != RuntimePlatform.WindowsEditor) {
                        // Fires on reaching any level whose multiplier is exactly 10.
                        if(comboLevels[currentLevel].multiplier == 10) {
                            AndroidAchievements.instance.RegisterAchievementIfNotComplete(MULTIPLIER, 0);
                        }
                    }
                }
                if(comboMeter && currentLevel < comboLevels.Length - 1) {
                    // requiredHitsForNextLevel must be non-zero on levels below the top. The top
                    // level needs none, so the meter is left cleared once it is reached.
                    comboMeter.UpdateCircle(((float)currentHits / comboLevels[currentLevel].requiredHitsForNextLevel));
                }
            }
        }
    }

    /// <summary>
    /// The lost-combo clip plays only above level 0, so breaking a streak at X1 is silent. The
    /// streak is saved into longestCombo before it is zeroed.
    /// </summary>
    public void ResetComboLevels() {
        if(!NewGameManager.instance || !NewGameManager.instance.GetLost()) {
            if(comboLostClip && currentLevel != 0) {
                MusicManager.instance.PlaySoundClip(comboLostClip, comboLostClipVolume);
            }
            currentHits = 0;
            currentLevel = 0;
            if(currentCombo > longestCombo) {
                longestCombo = currentCombo;
            }
            currentCombo = 0;
            if(comboMeter) {
                comboMeter.ClearCircle();

            }
            if(comboLabel) {
                comboLabel.text = "X1";
            }
        }
    }

    public int getCurrentMuliplier() {
        return comboLevels[currentLevel].multiplier;
    }

    public int getCurrentMuliplierLevel() {
        return currentLevel;
    }

    /// <summary>
    /// setTo is used as an index with no range check, so it must be a valid comboLevels index. Hits
    /// are zeroed first, so the meter shows an empty circle.
    /// </summary>
    public void SetCurrentMultiplierLevel(int setTo) {
        currentLevel = setTo;
        comboLabel.text = "X" + comboLevels[currentLevel].multiplier;
        currentHits = 0;
        if(comboMeter) {
            comboMeter.UpdateCircle((float)currentHits / comboLevels[currentLevel].requiredHitsForNextLevel);
        }
    }

    public int GetCurrentScore() {
        return score;
    }

    /// <summary>
    /// Sets score directly, with no multiplier and no achievement or high-score checks.
    /// displayedScore is left alone, so a higher value is still eased up by Update. The combo label
    /// is refreshed only when scoreLabel exists, and a multiplier below 1 blanks it.
    /// </summary>
    public void SetScore(int setTo) {
        score = setTo;
        if(scoreLabel) {
            scoreLabel.text = score.ToString();
            if(comboLevels[currentLevel].multiplier >= 1) {
                comboLabel.text = "X" + comboLevels[currentLevel].multiplier;
            }
            else {
                comboLabel.text = string.Empty;
            }
        }
    }

    public int GetCurrentHits() {
        return currentHits;
    }

    /// <summary>
    /// Picks the highest level whose requiredHitsForNextLevel is strictly below the hits and leaves
    /// currentHits as given. E.g. with thresholds 5, 10 and 20, hits 12 fail 20 at index 2 and pass
    /// 10 at index 1, so the level becomes 1. If no threshold is passed, currentLevel does not
    /// change.
    /// </summary>
    public void SetCurrentHits(int setTo) {
        currentHits = setTo;
        for(int i = comboLevels.Length - 1; i >= 0; i--) {
            if(currentHits > comboLevels[i].requiredHitsForNextLevel) {
                currentLevel = i;
                break;
            }
        }
    }

    /// <summary>
    /// Does not include the current streak until a reset or OnDestroy folds it in.
    /// </summary>
    public int GetLongestCombo() {
        return longestCombo;
    }
}

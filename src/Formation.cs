using UnityEngine;
/// <summary>
/// A group of wave members with a difficulty range; each wave entry is a Copy whose difficultyValue
/// is set when the wave picks it.
/// </summary>
[System.Serializable]
public class Formation {
    public WaveMember[] enemyList;
    public int minDifficultyValue;
    public int maxDifficultyValue;
    public int difficultyValue;
    public string formationName;

    public int positionOffsetRange;

    /// <summary>
    /// Not serialized, so it is lost on reload; set whenever a wave selects the formation.
    /// </summary>
    private int formationNumber;

    public void SetFormationNumber(int setTo) {
        formationNumber = setTo;
    }

    public int GetFormationNumber() {
        return formationNumber;
    }

    public Formation Copy() {
        return (Formation)MemberwiseClone();
    }
}

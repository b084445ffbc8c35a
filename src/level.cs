using System;

/// <summary>
/// Describes the wave count and difficulty range for one level; waves must be generated one by one
/// after CreateWaves.
/// </summary>
[Serializable]
public class Level {

    public int numberOfWaves; // max values
    public int minDifficultyOfWave;
    public int maxDifficultyOfWave; 
    public int minFormationDifficulty = 1; //set on a level by level basis
    
    public String beginningSlamText;
    public String bossSlamText;
    public int bossLevel; //what level boss do I have
    public float timeBetweenWaves;


    private NewWave[] waves; //set by CreateWaves

    public void CreateWaves() {
        // Boss levels allocate two extra slots, but GenerateWave fills only indices below
        // numberOfWaves, so those slots stay null.
        if(bossLevel > 0) { //gets an extra wave if there's a boss -> or I'm going to make two waves of larger size
            // the other two options work out to be a lot more code
            waves = new NewWave[numberOfWaves + 2];
        }
        else {
            waves = new NewWave[numberOfWaves];
        }
    }

    /// <summary>
    /// Does nothing for out-of-range indices. CreateWaves must run first, or the waves array is
    /// null.
    /// </summary>
    public void GenerateWave(int index) {
        if(index >= 0 && index < numberOfWaves) {
            waves[index] = new NewWave();

            if(NewGameManager.instance.repeatSameFormation) { //this is the trial run mode!! (ie, repeat the same formation)
                waves[index].totalDifficulty = NewGameManager.instance.formations[(NewGameManager.instance.formationToRepeat - 1)].difficultyValue;
            }
            else {
                // The int Random.Range excludes its max, so +1 makes maxDifficultyOfWave possible.
                waves[index].totalDifficulty = UnityEngine.Random.Range(minDifficultyOfWave, maxDifficultyOfWave + 1); //max value is exclusive so max value must be incremented
            }
            // In repeat mode the floor equals the whole difficulty, so one formation takes it all.
            if(NewGameManager.instance.repeatSameFormation) {
                waves[index].CreateWave(waves[index].totalDifficulty);
            }
            else {
                waves[index].CreateWave(minFormationDifficulty);
            }
            
        }
    }

    public NewWave GetWave(int index) {
        if(index >= 0 && index < waves.Length) {
            return waves[index];
        }
        return null;
    }

    public int NumWaves() {
        return numberOfWaves;
    }
}

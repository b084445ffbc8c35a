using UnityEngine;
using System.Collections;

/// <summary>
/// Splits a wave's total difficulty into randomly chosen formations, each a copy of one of the
/// manager's formation objects.
/// </summary>
[System.Serializable]
public class NewWave {

    public int totalDifficulty; //set in level
    public int minDifficultyOfFormation; //min difficulty - so the formations used repeat some

    private ArrayList formations;

    /// <summary>
    /// formationNumber is 1-based. The wave holds its own copy of the Formation, so the new
    /// difficultyValue is this wave's alone.
    /// </summary>
    public void CreateSpecificWave(int formationNumber, int difficulty) {
        formations = new ArrayList();        
        Formation tempFormation = NewGameManager.instance.formations[formationNumber - 1].Copy();
        // Clamps up to the formation minimum, e.g. min 3 with requested 2 gives 3, and requested 5
        // gives 5. The maximum is not checked.
        if(tempFormation.minDifficultyValue < difficulty) {
            tempFormation.difficultyValue = difficulty;
        }
        else {
            tempFormation.difficultyValue = tempFormation.minDifficultyValue;
        }

        formations.Add(tempFormation);
    }

    /// <summary>
    /// formationIndex must already exist in the list, because the indexer on ArrayList throws when
    /// it is out of range.
    /// </summary>
    public void SetSpecificFormation(int formationIndex, int formationNumber, int difficulty) {
        Formation tempFormation = NewGameManager.instance.formations[formationNumber - 1].Copy();
        if(tempFormation.minDifficultyValue < difficulty) {
            tempFormation.difficultyValue = difficulty;
        }
        else {
            tempFormation.difficultyValue = tempFormation.minDifficultyValue;
        }
        tempFormation.SetFormationNumber(formationNumber);

        formations[formationIndex] = tempFormation;
    }

    /// <summary>
    /// Adds the shared formation without changing its difficulty or number, so both keep their
    /// configured values.
    /// </summary>
    public void AddFormation(int formationNumber) {
        Formation tempFormation = NewGameManager.instance.formations[formationNumber - 1];
        formations.Add(tempFormation);
    }

    /// <summary>
    /// Does nothing when totalDifficulty is zero or negative, which leaves the formations list null
    /// and makes NumFormations throw.
    /// </summary>
    public void CreateWave(int minDifficultyInLevel) {
        
        if(totalDifficulty <= 0) {
            return;
        }

        // The floor is raised to the lowest minimum among the formations a wave can pick, so a
        // leftover that none of them can take ends the loop below.
        int lowestMinimum = int.MaxValue;
        for(int i = 1; i < NewGameManager.instance.formations.Length; i++) {
            if(i != 23 && NewGameManager.instance.formations[i - 1].minDifficultyValue < lowestMinimum) {
                lowestMinimum = NewGameManager.instance.formations[i - 1].minDifficultyValue;
            }
        }
        if(minDifficultyInLevel < lowestMinimum) {
            minDifficultyInLevel = lowestMinimum;
        }
        // Caps the per-formation floor so a small wave can still be filled, e.g. total 4 with
        // minimum 6 gives a floor of 4.
        if(minDifficultyInLevel > totalDifficulty) {
            minDifficultyInLevel = totalDifficulty;
        }
        formations = new ArrayList();
        int difficultyLeft = totalDifficulty;

        // The loop ends when the picked formations use up the difficulty or the leftover is below
        // the floor.
        while(difficultyLeft > 0) {

            Formation tempFormation;

            if(NewGameManager.instance.repeatSameFormation) {
                int formationNumber = NewGameManager.instance.formationToRepeat;
                tempFormation = NewGameManager.instance.formations[formationNumber - 1].Copy();
                tempFormation.SetFormationNumber(formationNumber);
            }
            else {
                // The int Random.Range excludes its max, so the last formation in the array is
                // never picked and number 23 is skipped.
                int randomFormation = Random.Range(1, NewGameManager.instance.formations.Length);
                while(randomFormation == 23) {
                    randomFormation = Random.Range(1, NewGameManager.instance.formations.Length);
                }
                tempFormation = NewGameManager.instance.formations[randomFormation - 1].Copy();
                tempFormation.SetFormationNumber(randomFormation);
            }
            

            
            // A formation is accepted when its minimum fits the difficulty left. Repeat mode
            // accepts it even if its minimum doesn't fit, so difficulty left can go negative and
            // end the loop.
            if(tempFormation.minDifficultyValue <= difficultyLeft || NewGameManager.instance.repeatSameFormation) {
                int formationDifficulty = 0;
                
                // When the whole formation range fits, it rolls within [floor, max]. Otherwise it
                // rolls up to the difficulty left so the total is not overshot.
                if(tempFormation.maxDifficultyValue <= difficultyLeft || NewGameManager.instance.repeatSameFormation) { //formation difficulty between the formation min and the difficulty left

                    // Make sure that the formations are not too weak lol
                    if(tempFormation.minDifficultyValue < minDifficultyInLevel) {
                        formationDifficulty = Random.Range(minDifficultyInLevel, tempFormation.maxDifficultyValue + 1); //max value of the formation is exclusive so max value must be incremented
                    }
                    else {
                        formationDifficulty = Random.Range(tempFormation.minDifficultyValue, tempFormation.maxDifficultyValue + 1); //max value of the formation is exclusive so max value must be incremented
                    }
                }
                else { //difficulty in the formation is between min (any) and the difficulty left overall
                   // Make sure that the formations are not too weak lol
                    if(tempFormation.minDifficultyValue < minDifficultyInLevel) {
                        formationDifficulty = Random.Range(minDifficultyInLevel, difficultyLeft + 1); //max value of the formation is exclusive so max value must be incremented
                    }
                    else {
                        formationDifficulty = Random.Range(tempFormation.minDifficultyValue, difficultyLeft + 1); //max value of the formation is exclusive so max value must be incremented
                    }
                }
                tempFormation.difficultyValue = formationDifficulty;
                
                formations.Add(tempFormation);
                
                difficultyLeft -= tempFormation.difficultyValue;
                
            }

            // Move into the next formation if the difficulty left is less than the min required for formation
            if(difficultyLeft > 0 && difficultyLeft < minDifficultyInLevel) {
                totalDifficulty = totalDifficulty - difficultyLeft;
                difficultyLeft = 0;
            }
            

        }
    }

    public Formation GetFormation(int index) {
        if(index >= 0 && index < formations.Count) {
            return (Formation)formations[index];
        }
        return null;
    }

    public int NumFormations() {
        return formations.Count;
    }
}

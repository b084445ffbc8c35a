/*
 * Plain data holder with no behavior: one struct of integer counters and a flag, and one struct of
 * three floats.
 */
using System.Xml.Serialization;

public class ManagerData {

    // Data
    public Data manage;
    public Adjustment adjustment;
    // Data
    public struct Data
    {
        public int CurrentLevel;
        public int coinCount;
        public int totalCoin;
        public bool free;
        public int carID;
        public int loopCount;
        public int difficulty;
        public int gameTime;
    }
    // Adjustment
  
    public struct Adjustment
    {
        public float fangxiang;
        public float youmen;
        public float shache;
    }
    
	
}

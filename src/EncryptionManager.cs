using UnityEngine;

public class EncryptionManager : MonoBehaviour 
{
	/// <summary>
	/// The order must match itemNames and itemCounts, because the enum value is used as the index
	/// into both and as the line number in every mirror file.
	/// </summary>
	public enum EncryptedItems
    {
        MUSKET,
        SHOTGUN,
        RAYGUN,
        DEFENSES,
        SOUNDWAVE,
        CANETIME,
        INFURIATE,
        REPAIR,
        ORBS,
        BESTORBS,
        BESTSCORE,
        ENEMIESKILLED,
        LONGESTCOMBO,
        MAXSTARTINGLEVEL,
        MILESTONE,
        STARTERPACK,
        DOUBLER,
        FACEBOOKTIME
    };

    public BoostLevel [] SkipLevels;        // Used to make sure the player can skip the correct level find the level nother and set the encryption manager value
                                            // which should be used to let the player play the level

    //determines what keys to encrypt items with - the one place we can actually hardcode strings
    /// <summary>
    /// Each of the four scramble keys belongs to the file at the same index in EncryptedFiles.
    /// </summary>
    private int[][] scrambleKeys = new int[4][];
    //determines the names of the files each encryption is written to
    private string[] EncryptedFiles = new string[] { "GOML.dat", 
                                                     "GOML_Data\\GOML.assets", 
                                                     "GOML_Data\\Resources\\GOMLResources", 
                                                     "GOML_Data\\Managed\\GOML.dll" };
    //names we will use in game when referencing each item to save on strings in tons of locations
    private string[] itemNames = new string[] { "musket", "shotgun", "alien gun", "PorchLevel", "Soundwave", "Cane Time", "Infuriate",
                                                "Repair", "coins", "BestOrbs", "BestScore", "EnemiesKilled", "LongestCombo", "MaxStartingLevel", 
                                                "Milestone", "starterPackReceived", "Doubler", "FacebookTime" };
    //counts stored to be saved later on
    private int[] itemCounts = new int[18];

	// Use this for initialization
	void Awake () 
    {
        //first array - a bunch of random keys that will be used to obscure the XOR key to get the base values onm load
        scrambleKeys[0] = new int[] { 4, 7, 12, 5 };
        // Every key digit is below 16, so XOR with a hex digit always gives back a single hex
        // digit and the scrambled text keeps its length.
        scrambleKeys[1] = new int[] { 3, 2, 15, 14 };
        scrambleKeys[2] = new int[] { 6, 13, 2, 1 };
        scrambleKeys[3] = new int[] { 8, 10, 9, 0 };
        //if the prefs for this are present, load from there - otherwise, save from the current value
        if (PlayerPrefs.HasKey(itemNames[(int)EncryptedItems.MUSKET]))  EncryptLoad();
        else EncryptSave();
    }
	
    /// <summary>
    /// 
    /// writes all files out to repaired data
    /// 
    /// </summary>
    public void EncryptSave()
    {
        //just delete all data, start fresh so if we're missing something it simply doesn't write
        ClearSaveFiles();

        //cycle through each item name
        for (int i = 0; i < itemNames.Length; i++)
        {
            //encrypt
            string temp = encrypt(itemCounts[i]);
            //save out
            PlayerPrefs.SetString(itemNames[i], temp);
            //WriteToTexts
            WriteToFiles(temp);
        }
    }
    /// <summary>
    /// 
    /// deletes all files
    /// 
    /// </summary>
    private void ClearSaveFiles()
    {
        // Truncating rather than deleting leaves each file in place, so EncryptSave can append to
        // it and the plain ReadAllLines in EncryptLoad can open it.
        for (int i = 0; i < EncryptedFiles.Length; i++) 
            System.IO.File.WriteAllText(Application.persistentDataPath + "\\" + EncryptedFiles[i], string.Empty);
    }

    /// <summary>
    /// 
    /// loads out of either prefs or a text value
    /// 
    /// </summary>
    private void EncryptLoad()
    {
   
        //data for everything that's loaded - first layer is the actual file, second is the one that we're loading - main loader
        int[,] tempLoad = new int[EncryptedFiles.Length + 1, itemNames.Length];

        //fill the data for the first test directly from playerprefs, always get a value unless we're brand new
        for (int k = 0; k < itemNames.Length; k++)
        {
            // Row 0 holds the PlayerPrefs copy and rows 1 to 4 hold the files. A missing key
            // counts as 0, and a failed checksum also decodes to 0.
            if (PlayerPrefs.HasKey(itemNames[k]))
                tempLoad[0, k] = decryptuic(PlayerPrefs.GetString(itemNames[k]));
            else tempLoad[0, k] = 0;
        }

        //cycle through each text and fill the data for that text - don't base it on playersprefs, instead trust only the files
        for (int f = 0; f < EncryptedFiles.Length; f++)
        {
            //go through each line
            string[] fileLines = System.IO.File.ReadAllLines(Application.persistentDataPath + "\\" + EncryptedFiles[f]);
            //data's been filled
            if (fileLines.Length == itemNames.Length)
                for (int k = 0; k < fileLines.Length; k ++) tempLoad[f + 1, k] = decryptuic(Scramble(fileLines[k], scrambleKeys[f]));
            //data hasn't been filled, fill it with empty data
            else
                for (int k = 0; k < itemNames.Length; k++)  tempLoad[f + 1, k] = 0;
        }

        //for each item
        int currentJ = 0;
        // For each item, a candidate value from row currentJ is accepted once enough later rows
        // agree with it. Otherwise the next row becomes the candidate.
        int i = 0;
        while (i < itemNames.Length)
        {
            //for each base
            int similarities = 0;
            int similarValue = tempLoad[currentJ, i];
            //compare the rest
            for (int j = currentJ + 1; j < EncryptedFiles.Length + 1; j++)
            {
                //similar values are values that are the same
                if (tempLoad[j, i] == similarValue)
                    ++similarities;
            }

            // (4 + 1) / 2 = 2, so at least two other rows must hold the same value.
            if (similarities >= (EncryptedFiles.Length + 1) / 2)
            {
                // The accepted value moves on to the next item and the search starts again from
                // the prefs row.
                itemCounts[i] = similarValue;
                i++;
                currentJ = 0;
            }
            else
            {
                currentJ++;
            }
            // If no candidate past row 2 reaches agreement, the item falls back to 0 rather than
            // taking any single copy.
            if (currentJ > (EncryptedFiles.Length + 1) / 2)
            {
                currentJ = 0;
                itemCounts[i] = 0;
                i++;
            }

        }
    }

    #region Changing values
    /// <summary>
    /// 
    /// returns the count of any item
    /// 
    /// </summary>
    public int GetEncryptedItem(EncryptedItems item)
    {
        // This reads only the value held in memory from the last load or set. It does not read
        // storage again.
        return itemCounts[(int)item];
    }
    /// <summary>
    /// 
    /// saves out the count of any item
    /// 
    /// </summary>
    public void SaveEncryptedItem(EncryptedItems item)
    {
        // This writes only the PlayerPrefs copy. The mirror files are left as they were, so they
        // can outvote this value on the next load.
        PlayerPrefs.SetString(itemNames[(int)item], encrypt(itemCounts[(int)item]));
    }
    /// <summary>
    /// 
    /// Sets the value for any item, then saves it out
    /// 
    /// </summary>
    public void SetEncryptedItem(EncryptedItems item, int value)
    {
        //set the actual count on the array for our item
        itemCounts[(int)item] = value;
        //save everything out
        EncryptSave();
    }
    /// <summary>
    /// 
    /// adds to count of any item, then saves it out
    /// 
    /// </summary>
    public void ModifyEncryptedItem(EncryptedItems item, int value)
    {
        //add value to the amount
        itemCounts[(int)item] += value;
        //save everything out
        EncryptSave();
    }
    /// <summary>
    /// 
    /// Converts a string to an enumerable, in case it's more convenient to give a string instead of an enumerator
    /// 
    /// </summary>
    public EncryptedItems StringToItem(string itemName)
    {
        // An unknown name falls back to MUSKET rather than failing.
        for (int i = 0; i < itemNames.Length; i++)
            if (itemNames[i] == itemName) return (EncryptedItems)i;
        return EncryptedItems.MUSKET;
    }
    #endregion //Changing values

    #region Encryption code
    /// <summary>
    /// 
    /// Scrambles a value and appends it to every save file
    /// 
    /// </summary>
    private void WriteToFiles(string valueToWrite)
    {
        //encrypt and write out to file
        for (int i = 0; i < EncryptedFiles.Length; i++)
            System.IO.File.AppendAllText(Application.persistentDataPath + "\\" + EncryptedFiles[i], Scramble(valueToWrite, scrambleKeys[i]) + '\n');
    }

    /// <summary>
    /// 
    /// goes through a string, using different system than when the numbers were saved, but it allows consistency for when we have to leave the black box for comparisons
    /// 
    /// Scrambles everything again to decrypt it, then just decrypt
    /// 
    /// </summary>
    private string Scramble(string value, int[] key)
    {
        // Expects the 14-character "XXXX-XXXX-XXXX" form from encrypt. The dashes at positions 4
        // and 9 are skipped and put back.
        return Scramble4Digits(value.Substring(0, 4), key) + '-' + Scramble4Digits(value.Substring(5, 4), key) + '-' + Scramble4Digits(value.Substring(10, 4), key);
    }
    
    /// <summary>
    /// XOR undoes itself, so calling this again with the same key gives back the original digits.
    /// That is how scrambled file lines are read.
    /// </summary>
    private string Scramble4Digits(string value, int[] key)
    {
        string tempString = string.Empty;
        for (int i = 0; i < value.Length; i++)
            tempString += (int.Parse(value.Substring(i,1), System.Globalization.NumberStyles.HexNumber) ^ key[i]).ToString("X");
        return tempString;
    }
    /// <summary>
    /// 
    /// goes through a number, using different system than when the decryption was made
    /// 
    /// Decrypts the number from an encryption
    /// 
    /// </summary>
    private int magic(int n, int pos)
    {
        // Bit pos of n picks one of two masks. The mask has bit pos cleared, so that bit is never
        // changed, and a second call with the same pos picks the same mask and undoes the first.
        int val = (int)Mathf.Pow(2, pos);
        int[] vals = { 594595184, 360554254, 917821573, 386923301, 221479712, 373263104, 420136930, 127742581,
                       203281832, 467566091, 936692324, 951296378, 180316632, 282450463, 302677647, 863129617,
                       478404302, 724835070, 857136850, 236875112, 768295491, 173357108, 990121360, 188432037,
                       792127229, 784252237, 394262601, 351706589, 486613563, 677800415, 671502502, 451111574,
                       376291155, 670099980, 330796677, 735758445, 384103920, 316394819, 660663670, 270620256,
                       862860734, 797344795, 630930004, 299501324, 302584738, 797141976, 379942739, 155317113,
                       444315994, 164726506, 761388139, 718256685, 632392275, 658269415, 243771034, 601532784,
                       246217423, 998258929, 382077963, 515775465, 693315446, 567869437, 253088839, 489280685 };

        if ((n & val) > 0)
        {
            int mask = vals[2 * pos];
            mask &= ~val;
            return n ^ mask;
        }
        else
        {
            int mask = vals[2 * pos + 1];
            mask &= ~val;
            return n ^ mask;
        }
    }
    //just pads zeros when converting  from integers to strings
    private string padZero(string num, int len)
    {
        while (num.Length < len)
            num = '0' + num;
        return num;
    }
    /// <summary>
    /// 
    /// encrypts a number to a string
    /// 
    /// </summary>
    public string encrypt(int num)
    {
        string tempString = string.Empty;
        int chksum = 0;

        // Twenty rounds over bit positions 0 to 19. decryptuic undoes them in reverse order, 19
        // down to 0.
        for (int i = 0; i < 20; i++)
            num = magic(num, i);

        // Pads to 10 decimal digits, which gives five two-digit pairs from 0 to 99. Each pair fits
        // in one hex byte.
        string numString = padZero(num.ToString(), 10);
        for (int j = 0; j < numString.Length; j += 2)
        {
            int temp = System.Convert.ToInt32(numString.Substring(j, 2));
            // The checksum is the sum of the five pair values mod 256. For example, pairs 12, 34,
            // 56, 78, 90 sum to 270, which gives 14 (0x0E).
            chksum += temp;
            tempString += padZero(temp.ToString("X"), 2);
        }

        chksum %= 256;
        string vals = string.Empty;
        for (int j = 0; j < tempString.Length; j += 2)
        {
            // Each byte is XORed with the checksum, so every stored byte changes with the
            // checksum.
            int temp = int.Parse(tempString.Substring(j, 2), System.Globalization.NumberStyles.HexNumber) ^ chksum;
            vals += padZero(temp.ToString("X"), 2);
        }
        // 10 hex characters of data plus 2 of checksum make 12 characters, split as 4-4-4 below.
        string hexCode = vals + padZero(chksum.ToString("X"), 2);
        string result = hexCode.ToUpper();
        //format it how we like
        return result.Substring(0, 4) + '-' + result.Substring(4, 4) + '-' + result.Substring(8, 4);
    }
    /// <summary>
    /// 
    /// decrypts a string to a number - the first centerpiece of the entire game
    /// 
    /// </summary>
    public int decryptuic(string uic)
    {
        // Everything except the last two hex characters is the data. Those two are the checksum.
        string dataHex = uic.Replace("-", string.Empty).Substring(0, uic.Replace("-", string.Empty).Length - 2);
        int storedChksum = int.Parse(uic.Substring(uic.Length - 2, 2), System.Globalization.NumberStyles.HexNumber);
      
        string tempVal = string.Empty;
        int pairSum = 0;
        for (int j = 0; j < 10; j += 2)
        {
            // XOR with the stored checksum gives back each decimal pair. The sum of the pairs is
            // then compared against the checksum.
            int tempInt = int.Parse(dataHex.Substring(j, 2), System.Globalization.NumberStyles.HexNumber) ^ storedChksum;
            tempVal += padZero(tempInt.ToString(), 2);
            pairSum += tempInt;
        }

        // A mismatch means the string was altered or damaged. It returns 0 rather than throwing.
        if (storedChksum == pairSum % 256)
        {
            int returnVal = System.Convert.ToInt32(tempVal);
            for (int i = 19; i >= 0; i--)
                returnVal = magic(returnVal, i);

            return returnVal;
        }
        else return 0;
    }
    #endregion
}

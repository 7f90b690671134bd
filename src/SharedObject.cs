/*
 * Keeps the player's saved progress in one GameData object that survives scene loads and is
 * mirrored to a JSON file in Unity's persistent data folder. Start marks the object to persist
 * across scenes and then loads the file, so the setters depend on Start having run first. Each
 * setter changes one part of GameData and writes the whole object back at once. Loading falls back
 * to a fresh GameData when the file is absent, the JSON is rejected, or parsing gives null. A
 * separate lookup returns each puzzle's layout as a fixed comma-separated string chosen by index.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class SharedObject : MonoBehaviour
{

    /// <summary>
    /// Holds the progress that every setter edits and every save serializes. Until Start has run
    /// LoadGameData, it holds whatever was assigned beforehand, so calls made earlier work on that
    /// object and not on the saved data.
    /// </summary>
    public GameData GameData;

    public int PuzzleIndex = 1;

    // Use this for initialization
    void Start ()
    {
        // Keeps this object alive when a new scene loads, so the loaded GameData stays in memory
        // for the whole session instead of being reloaded per scene.
        DontDestroyOnLoad (this);
        // Runs after DontDestroyOnLoad, so the data it loads belongs to the object that persists.
        LoadGameData ();
    }

    /// <summary>
    /// Stores the flag in GameData.IsSoundOn and saves straight away, so the choice survives a
    /// restart even if nothing else is saved later.
    /// </summary>
    public void SetMusicOn (bool IsOn)
    {
        GameData.IsSoundOn = IsOn;
        SaveGameData ();
    }

    /// <summary>
    /// Overwrites the previous value with no range check and saves at once; any int is accepted,
    /// including ones GetPuzzle would map to its default.
    /// </summary>
    public void SetLastPlayedPuzzleIndex (int PuzzleIndex)
    {
        GameData.LastPlayedPuzzleIndex = PuzzleIndex;
        SaveGameData ();
    }

    /// <summary>
    /// Only a membership test on the in-memory list; it never reads the file, so it reflects the
    /// data as of the last load or change.
    /// </summary>
    public bool HasPuzzleSolved (int PuzzleIndex)
    {
        return GameData.SolvedPuzzles.Contains (PuzzleIndex);
    }

    /// <summary>
    /// Adding is guarded so each index appears at most once. A repeated index changes nothing and
    /// triggers no write. Otherwise the list is re-sorted ascending, e.g. [1,5] plus 3 becomes
    /// [1,3,5], before the file is rewritten.
    /// </summary>
    public void SetSolvedPuzzleIndex (int PuzzleIndex)
    {
        if (!GameData.SolvedPuzzles.Contains (PuzzleIndex))
        {
            GameData.SolvedPuzzles.Add (PuzzleIndex);
            GameData.SolvedPuzzles.Sort ();
            SaveGameData ();            
        }
    }
    /// <summary>
    /// Serializes the entire GameData with JsonUtility and replaces the whole file each time; there
    /// is no partial update. The path here must stay identical to the one LoadGameData reads, or
    /// saved progress will not be found. File errors are not caught in this method.
    /// </summary>
    public void SaveGameData ()
    {
       File.WriteAllText (Application.persistentDataPath + "/SavedGames.gd", JsonUtility.ToJson (GameData));
    }

    /// <summary>
    /// Builds GameData from the save file, and in every path ends with a non-null GameData, so
    /// callers can use it without a null check.
    /// </summary>
    public void LoadGameData ()
    {
        if (File.Exists (Application.persistentDataPath + "/SavedGames.gd"))
        {
            // JsonUtility.FromJson throws ArgumentException when the text is not valid JSON; only
            // that exception is caught here. Read errors from File.ReadAllText still propagate.
            try
            {
                GameData = JsonUtility.FromJson<GameData> (File.ReadAllText (Application.persistentDataPath + "/SavedGames.gd"));
            }
            catch (System.ArgumentException)
            {
                // A rejected file is treated like a missing one: progress resets to defaults, and
                // the damaged file stays on disk until the next save overwrites it.
                GameData = null;
            }
            // Covers both the caught exception and a parse that returns null, so either way the
            // player starts from a fresh GameData.
            if (GameData == null)
            {
                GameData = new GameData ();
            }
        }
        else
        {
            // First run, or no save yet: start from a fresh GameData. Nothing is written until one
            // of the setters or SaveGameData is called.
            GameData = new GameData ();
        }
    }

    /// <summary>
    /// Returns the raw layout text for a puzzle. Nothing here parses or validates it, and the
    /// result is the same for a given index on every call.
    /// </summary>
    public string GetPuzzle (int PuzzleIndex)
    {
        // Indexes 1 to 200 each have their own case. Any other value, such as 0, a negative number
        // or 201, falls to the default branch. Each string is a list of six to nine non-negative
        // integers separated by commas, with no spaces.
        switch(PuzzleIndex) 
        {
            // Numbering starts at 1, matching the PuzzleIndex field's starting value; a 0-based
            // index would land in the default branch.
            case 1:
                return "6,12,16,11,3,1";
            case 2:
                return "1,7,3,17,11,12";
            case 3:
                return "10,11,12,13,0,1,3";
            case 4:
                return "14,3,9,2,11,4";
            case 5:
                return "5,5,7,16,3,15";
            case 6:
                return "10,11,12,13,8,17";
            case 7:
                return "4,4,15,6,2,14";
            case 8:
                return "0,0,6,6,1,8,10";
            case 9:
                return "1,1,16,16,0,15,17";
            case 10:
                return "1,15,16,17,7,12";
            case 11:
                return "1,7,12,12,17,5";
            case 12:
                return "0,0,0,7,9,1,5,17";
            case 13:
                return "13,13,11,12,1,5,0";
            case 14:
                return "13,13,11,11,12,10,0";
            case 15:
                return "4,0,15,10,12,11,13";
            case 16:
                return "10,11,12,13,6,15";
            case 17:
                return "4,4,17,8,2,14";
            case 18:
                return "1,11,12,10,9,14";
            case 19:
                return "1,1,1,11,9,14";
            case 20:
                return "1,1,1,11,17,8";
            case 21:
                return "1,1,8,17,12,2";
            case 22:
                return "1,0,11,5,5,12,2";
            case 23:
                return "14,16,17,0,1,11,5";
            case 24:
                return "0,10,12,17,16,3,11";
            case 25:
                return "4,13,12,10,16,7";
            case 26:
                return "1,4,0,10,10,12,13";
            case 27:
                return "0,4,5,14,16,12,10";
            case 28:
                return "0,4,5,10,10,12,12";
            case 29:
                return "10,10,8,16,12,13";
            case 30:
                return "0,1,5,1,14,13,15";
            case 31:
                return "0,10,10,11,15,3,13";
            case 32:
                return "1,1,2,2,0,12,12";
            case 33:
                return "1,4,0,14,16,10,13";
            case 34:
                return "0,4,5,10,10,12,12";
            case 35:
                return "0,1,5,16,14,13,12";
            case 36:
                return "0,3,5,15,3,13,14";
            case 37:
                return "0,1,3,11,12,10,10";
            case 38:
                return "2,1,1,10,9,14";
            case 39:
                return "0,1,1,11,12,2,10";
            case 40:
                return "0,1,1,12,12,14,2";
            case 41:
                return "1,7,16,10,12,11";
            case 42:
                // One of the few nine-or-fewer entries with eight values; string lengths differ
                // between puzzles, so a reader of this text has to split on commas rather than
                // assume a fixed count.
                return "0,1,10,11,12,12,13";
            case 43:
                return "1,1,4,13,14,9";
            case 44:
                return "0,3,3,16,17,11,5";
            case 45:
                return "1,1,4,5,0,10,12";
            case 46:
                return "0,1,14,17,15,12,10";
            case 47:
                return "4,4,5,5,8,17";
            case 48:
                return "10,11,2,12,12,13,0";
            case 49:
                return "0,2,3,15,13,12,10";
            case 50:
                return "4,4,7,16,2,16";
            case 51:
                return "1,11,12,10,9,14";
            case 52:
                return "12,5,11,13,7,16";
            case 53:
                return "12,11,13,7,16,1";
            case 54:
                return "4,4,1,12,7,16";
            case 55:
                return "4,4,2,9,14,16";
            case 56:
                return "1,1,4,5,12,17,0";
            case 57:
                return "0,12,17,11,13,14,4";
            case 58:
                return "0,1,1,12,17,4,14";
            case 59:
                return "0,12,17,14,4,5,5";
            case 60:
                return "0,12,12,17,14,4,5";
            case 61:
                return "0,4,5,5,12,14,13";
            // The last explicit case; its string is repeated in the default branch below.
            case 62:
                return "0,12,1,4,11,11,10";
            case 63:
                return "0,1,4,11,11,5,5";
            case 64:
                return "0,1,1,5,5,11,11";
            case 65:
                return "0,10,10,11,5,5,13";
            case 66:
                return "0,1,5,5,10,11,2";
            case 67:
                return "0,1,10,2,17,5,3";
            case 68:
                return "0,10,17,5,4,11,3";
            case 69:
                return "0,10,4,4,5,17,3";
            case 70:
                return "0,10,3,17,5,1,16";
            case 71:
                return "10,10,1,5,5,8";
            case 72:
                return "4,2,16,0,2,5,15";
            case 73:
                return "11,4,17,8,5,5";
            case 74:
                return "4,5,5,0,11,3,13";
            case 75:
                return "0,5,5,11,3,11,4";
            case 76:
                return "0,1,3,11,11,5,5";
            case 77:
                return "1,12,10,7,16,13";
            case 78:
                return "4,12,10,11,7,16";
            case 79:
                return "0,17,2,12,14,11,13";
            case 80:
                return "17,2,12,0,4,5,11";
            case 81:
                return "0,1,12,12,10,3,13";
            case 82:
                return "0,1,3,5,5,12,13";
            case 83:
                return "12,5,11,13,9,14";
            case 84:
                return "4,4,5,12,9,14";
            case 85:
                return "0,12,1,4,5,5,13";
            case 86:
                return "4,5,5,0,12,1,3";
            case 87:
                return "0,1,17,10,13,15,4";
            case 88:
                return "0,1,4,10,13,13,15";
            case 89:
                return "4,4,0,5,17,1,11";
            case 90:
                return "0,17,13,15,4,5,11";
            case 91:
                return "0,4,5,11,13,17,3";
            case 92:
                return "0,3,3,4,5,11,13";
            case 93:
                return "0,4,5,11,11,13,13";
            case 94:
                return "0,5,12,11,13,13,15";
            case 95:
                return "5,5,4,9,14,13";
            case 96:
                return "4,9,12,10,13,14";
            case 97:
                return "1,1,4,9,13,14";
            case 98:
                return "1,11,10,9,13,14";
            case 99:
                return "12,12,0,1,13,11,5";
            case 100:
                return "0,5,11,12,13,1,15";
            case 101:
                return "0,1,2,17,12,14,15";
            case 102:
                return "0,1,17,14,14,16,15";
            case 103:
                return "0,1,12,17,14,14,15";
            case 104:
                return "0,1,17,14,3,13,15";
            case 105:
                return "0,17,3,13,14,15,15";
            case 106:
                return "0,4,5,10,10,12,12";
            case 107:
                return "1,9,13,14,5,5";    
            case 108:
                return "0,4,4,3,13,14,15";
            case 109:
                return "0,1,14,17,15,12,10";
            case 110:
                return "3,13,11,15,14,0,5";
            case 111:
                return "4,5,0,13,14,15,13";
            case 112:
                return "10,4,12,13,6,15";
            case 113:
                return "5,5,4,13,6,15";
            case 114:
                return "0,1,12,15,15,17,14";
            case 115:
                return "0,1,12,4,4,14,15";
            case 116:
                return "4,4,0,1,13,2,16";
            case 117:
                return "4,4,2,0,13,16,17";
            case 118:
                return "4,4,2,16,0,1,12";
            case 119:
                return "4,4,2,16,9,14";
            case 120:
                return "4,4,2,16,6,15";
            case 121:
                return "4,4,2,16,7,16";
            case 122:
                return "4,4,2,16,2,0,12";
            case 123:
                return "4,4,2,0,16,3,11";
            case 124:
                return "4,4,2,0,16,10,12";
            case 125:
                return "4,4,2,2,0,16,10";
            case 126:
                return "4,4,2,16,0,17,11";
            case 127:
                return "2,16,0,4,17,12,14";
            case 128:
                return "4,4,2,16,17,8";
            case 129:
                return "4,2,16,0,2,5,15";
            case 130:
                return "2,2,16,0,4,10,15";
            case 131:
                return "4,2,16,0,1,11,5";
            case 132:
                return "0,1,1,4,5,2,16";
            case 133:
                return "2,16,0,1,3,4,5";
            case 134:
                return "0,1,2,16,4,5,15";
            case 135:
                return "2,16,0,1,4,14,15";
            case 136:
                return "2,16,4,5,0,14,15";
            case 137:
                return "4,4,2,16,0,12,14";
            case 138:
                return "2,16,4,5,0,1,15";
            case 139:
                return "2,16,16,0,4,5,11";
            case 140:
                return "4,4,2,16,0,10,16";
            case 141:
                return "4,4,2,16,0,2,10";
            case 142:
                return "2,2,4,10,0,16,15";
            case 143:
                return "2,16,0,4,2,15,13";
            case 144:
                return "2,16,0,1,13,4,15";
            case 145:
                return "2,16,0,4,13,11,3";
            case 146:
                return "2,16,3,0,10,4,13";
            case 147:
                return "2,16,4,13,3,7";
            case 148:
                return "2,16,0,1,4,4,13";
            case 149:
                return "2,16,4,5,0,1,3";
            case 150:
                return "4,0,11,13,3,14,16";
            case 151:
                return "0,1,12,15,15,17,14";
            case 152:
                return "13,3,11,4,0,5,5";
            case 153:
                return "13,3,1,12,0,5,5";
            case 154:
                return "10,12,12,0,13,1,3";
            case 155:
                return "10,0,13,3,1,1,11";
            case 156:
                return "4,4,2,16,17,8";
            case 157:
                return "0,2,2,12,13,3,1";
            case 158:
                return "13,3,1,1,0,12,2";
            case 159:
                return "17,1,1,13,3,8";
            case 160:
                return "1,1,13,3,9,14";
            case 161:
                return "10,0,0,0,1,8,9,16";
            case 162:
                return "4,4,4,5,0,1,1";
            case 163:
                return "4,4,5,10,0,12,2";
            case 164:
                return "12,12,0,0,0,6,1,7";
            case 165:
                return "3,3,0,0,0,9,7,16";
            case 166:
                return "4,4,5,5,0,11,3";
            case 167:
                return "4,4,5,10,0,11,3";
            case 168:
                return "12,12,6,0,0,0,0,2,1";
            case 169:
                return "0,0,0,0,3,3,16,9,10";
            case 170:
                return "5,5,0,11,11,3,1";
            case 171:
                return "4,4,5,10,0,17,11";
            case 172:
                return "12,12,0,0,0,0,5,5,6";
            case 173:
                return "0,0,0,0,1,3,16,9,10";
            case 174:
                return "5,5,0,11,11,1,1";
            case 175:
                return "4,4,5,10,17,8";
            case 176:
                return "12,12,6,0,0,0,0,15,15";
            case 177:
                return "0,0,0,0,1,11,10,9,16";
            case 178:
                return "5,5,6,15,1,11";
            case 179:
                return "4,4,5,0,12,2,10";
            case 180:
                return "0,1,12,12,10,10,4";
            case 181:
                return "0,0,0,0,1,1,9,16,10";
            case 182:
                return "1,1,5,10,6,15";
            case 183:
                return "0,1,1,5,12,10,2";
            case 184:
                return "0,1,12,12,10,4,11";
            case 185:
                return "0,1,1,1,1,12,12";
            case 186:
                return "6,15,4,4,5,10";
            case 187:
                return "0,11,13,5,12,2,10";
            case 188:
                return "0,11,11,2,2,10,12";
            case 189:
                return "1,1,1,1,4,5,0";
            case 190:
                return "4,4,5,10,16,7";
            case 191:
                return "1,11,17,12,12,6";
            case 192:
                return "0,10,2,12,11,11,14";
            case 193:
                return "4,4,4,4,5,0,13";
            case 194:
                return "0,1,12,10,4,4,5";
            case 195:
                return "12,12,12,0,0,0,0,1,6";
            case 196:
                return "10,10,12,4,0,2,16";
            case 197:
                return "4,4,4,5,0,13,11";
            case 198:
                return "0,1,10,4,4,5,11";
            case 199:
                return "12,12,0,6,1,0,0,0,17";
            case 200:
                return "4,5,10,10,12,0,16";
            // Out-of-range indexes get the same layout as puzzle 200, so a bad index still returns
            // a usable string instead of null or an exception; e.g. GetPuzzle(0) and
            // GetPuzzle(250) both return the case-200 text.
            default:
                return "4,5,10,10,12,0,16";
        }
    }

}

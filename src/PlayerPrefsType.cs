/// <summary>
/// The type of the PlayerPrefs value a LoadSceneButton writes before it loads its scene.
/// </summary>
public enum PlayerPrefsType { STRING, INT, FLOAT };

/*
 * Credits emeralds for purchased product identifiers and keeps a single instance alive across
 * scene loads. Each product accepts two identifiers, and the amount credited can be larger than
 * the number in the name.
 */
using UnityEngine;

public class ValidInAppScript : MonoBehaviour {

    public UILabel labeldebug;

    private static bool buy;
    /// <summary>
    /// Static, so the first instance to wake claims it and any later copy is destroyed in Awake.
    /// </summary>
    private static bool exist;
	private GameSettingsScript settings;

	void Awake () {
        if (!exist)
        {
            exist = true;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            DestroyImmediate(gameObject);
        }

		settings = GameObject.Find ("_GameSettings").GetComponent<GameSettingsScript> ();
	}
    
	void Start () {
	}
	
    /// <summary>
    /// An unknown identifier adds nothing; for example, "500_emerald" adds 650.
    /// </summary>
    public void Add_item(string value)
    {
		if (value == "50_emeralds" || value == "com.fenrevio.dailykitten.50" )
        {
            settings.emerald += 50;
        }
        else if (value == "100_emerald" || value == "com.fenrevio.dailykitten.100")
        {
            settings.emerald += 120;
        }
        else if (value == "200_emerald" || value == "com.fenrevio.dailykitten.200")
        {
			settings.emerald += 250;
        }
        else if (value == "500_emerald" || value == "com.fenrevio.dailykitten.500")
        {
			settings.emerald += 650;
        }
        else if (value == "1000_emerald" || value == "com.fenrevio.dailykitten.1000")
        {
			settings.emerald += 1400;
        }
        else if( value == "2000_emerald" || value == "com.fenrevio.dailykitten.2000")
        {
			settings.emerald += 2000;
        }
    }

    /// <summary>
    /// Shows the raw received text in the debug label.
    /// </summary>
    public void DebugLOL(string txtjson)
    {
        labeldebug.text = "json : " + txtjson;
    }
}

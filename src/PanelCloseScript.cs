using UnityEngine;

/// <summary>
/// Closes its own panel or quits the application.
/// </summary>
public class PanelCloseScript : MonoBehaviour 
{
    private TweenScale tweenScale;
	// Use this for initialization
	void Awake ()
    {
        tweenScale = GetComponent<TweenScale>();
    }

    void Start()
    {

    }
	
	// Update is called once per frame
	void Update ()
    {

    }

	public void close_GAME()
	{
		// Has no effect in the editor; it only quits built players.
		Application.Quit();

	}

    public void close_panel()
    {
        tweenScale.Toggle();
    }
}

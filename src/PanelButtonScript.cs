/*
 * Opens or closes this panel's scale tween as one of a group handled by the panel manager, and
 * hides the remove-ads button under the UI root's top panel when it starts.
 */
using UnityEngine;

public class PanelButtonScript : MonoBehaviour 
{
    public PanelManagerScript panelManager;

    private TweenScale tweenScale;

	// Use this for initialization
	void Awake ()
    {
        tweenScale = GetComponent<TweenScale>();
    }

    void Start()
    {
        GameObject remove_ad = GameObject.Find("UI Root").transform.Find("Panel_top/remove_ads").gameObject;
        if (remove_ad != null)
        {
            remove_ad.SetActive(false);
        }
    }
	
	// Update is called once per frame
	void Update ()
    {
    }

    public void Toggle_panel()
    {
        bool close = false;

        // A positive x scale means this panel is showing, and it must be read before CloseAll
        // shrinks it; so a tap on an open panel only closes it, while a tap on a closed one closes
        // the others and opens this one.
        if (tweenScale.transform.localScale.x > 0)
        {
            close = true;
        }

        panelManager.CloseAll();

        if (!close)
        {
            tweenScale.Toggle();
        }
    }
}

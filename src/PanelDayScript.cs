/*
 * Keeps the day count loaded from saved data, shows it in the top label and, each time a day is
 * added, saves the new count and plays a day banner. add_day closes the other panels, shows the
 * banner and starts stay_alive, which slides it back and then hides it. enable_by_kitten tells
 * OnEnable whether the banner is in use, so it is not hidden while it is showing.
 */
using UnityEngine;
using System.Collections;

public class PanelDayScript : MonoBehaviour
{

    public UILabel label_top;
    public UILabel label_new;

    public TweenScale tweenScale;
    public TweenPosition tweenPosition;
    public GameObject all;

    public PanelNewDayScript panelNewDay;
    public PanelMapDayScript panelMapDay;

    public ButtonActivateScript griffoir_activate;
    public ButtonActivateScript mirror_activate;
    public ButtonActivateScript laser_activate;

    public float duration = 2.0f;
    public PanelManagerScript panelManager;

    private int nbr_day = 1;

    /// <summary>
    /// Upper bound for the saved day count; add_day never stores a higher value.
    /// </summary>
    public static int MAX_DAY = 40;

    private bool enable_by_kitten;

    void Awake()
    {
        nbr_day = PlayerPrefs.GetInt("nbr_day", 1);
    }

    // Use this for initialization
    void Start()
    {
        label_top.text = LanguageScript.get_string(0) + " " + nbr_day;
    }

    void OnEnable()
    {
        if (!enable_by_kitten)
        {
            NGUITools.SetActive(all, false);
        }
    }

    public void add_day()
    {
        nbr_day++;
        panelMapDay.move_next_day(nbr_day);
        if (nbr_day > MAX_DAY)
        {
            nbr_day = MAX_DAY;
        }

        // Only a count of exactly 10 validates the day achievement, which is also the day the
        // bottom panel unlocks the mirror.
        if (nbr_day == 10)
        {
            HFScript.valid_hf(HFScript.list_hf.day);
        }

        PlayerPrefs.SetInt("nbr_day", nbr_day);
        label_top.text = LanguageScript.get_string(0) + " " + nbr_day;
        label_new.text = LanguageScript.get_string(0) + " " + nbr_day;

        NGUITools.SetActive(all, true);

        panelManager.CloseAll();

        tweenScale.PlayForward();
        tweenPosition.PlayForward();
        // Set before the coroutine, so an OnEnable during the banner leaves it visible.
        enable_by_kitten = true;
        StartCoroutine(stay_alive());

        griffoir_activate.refresh();
        mirror_activate.refresh();
        laser_activate.refresh();
    }

    /// <summary>
    /// With the default duration of 2, the banner slides back after 2 seconds and is hidden after
    /// 4.
    /// </summary>
    IEnumerator stay_alive()
    {
        yield return new WaitForSeconds(duration);
        tweenPosition.PlayReverse();
        yield return new WaitForSeconds(duration);
        enable_by_kitten = false;
        NGUITools.SetActive(all, false);
    }
}

/*
 * A shop item button that, on click, passes its reference and emerald flag to the panel script
 * looked up in Awake.
 */
using UnityEngine;

public class ItemShopItemsScript : MonoBehaviour
{
    public int reference;
    public bool emerald;

	private PanelShopItemScript panelShop;

    private void Awake()
    {
        panelShop = GameObject.Find("Panel_shop").GetComponent<PanelShopItemScript>();
    }

    void Start () {
	
	}

    public void click()
    {
        panelShop.select_item(reference, emerald);
    }
}

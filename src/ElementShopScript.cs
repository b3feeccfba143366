/*
 * Awake finds the Panel_shop object's shop script. send_info equips this entry's item on the
 * assigned kitten and reports its reference, price and currency flag to that panel.
 */
using UnityEngine;

public class ElementShopScript : MonoBehaviour {

	public int reference;
	public int price;
	public bool emerald;
	public UISprite sprite;
	public KittenCustomizeScript.marker marker;
	public KittenCustomizeScript kitten_custo;
	PanelShopScript panelShop;
	
	void Awake () {
		panelShop = GameObject.Find("Panel_shop").GetComponent<PanelShopScript>();
	}

	void Start () {
		
	}
	
	public void send_info () {
		// If no kitten is assigned, nothing is equipped or reported.
		if (kitten_custo) {
			kitten_custo.equip_item(reference, marker);
			panelShop.last_reference_and_price(reference, price, emerald);
		}
	}
}

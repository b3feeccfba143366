using UnityEngine;

/// <summary>
/// The in-app purchase panel ("Panel_InApp" and the shops' in-app panels). Its buttons call
/// CompleteProject.Purchaser.BuyConsumable; the prices shown are the store's once the store has started.
/// </summary>
public class PanelInAppScript : MonoBehaviour {

	// false: the Google Play build.
	public static bool amazon = false;

	// Product ids of the Purchaser and the labels showing their prices, in the same order.
	public string[] all_product_id;
	public UILabel[] all_label_price;

	private TweenScale tweenScale;
	private PanelManagerScript panelManager;

	void Awake(){
		tweenScale = GetComponent<TweenScale>();
		if (GameObject.Find("UI Root")){
			panelManager = GameObject.Find("UI Root").GetComponent<PanelManagerScript>();
		}
	}

	// The Purchaser beside it has started the store by now (its Start runs first).
	void Start(){
		RefreshPrice();
	}

	public void Toggle(){
		bool open = false;
		if (transform.localScale.x > 0)
			open = true;

		if (panelManager){
			panelManager.CloseAll();
		}

		if (open){
			tweenScale.PlayReverse();
		}else{
			RefreshPrice();
			tweenScale.PlayForward();
		}
	}

	public void RefreshPrice(){
		if (CompleteProject.Purchaser.m_StoreController == null)
			return;

		for (int i = 0; i < all_product_id.Length; i++){
			all_label_price[i].text = CompleteProject.Purchaser.m_StoreController.products.WithID(all_product_id[i]).metadata.localizedPriceString;
		}
	}
}

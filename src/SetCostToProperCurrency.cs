/*
 * Shows the store price for the id on the label. It polls the billing singleton each frame until a
 * non-empty price comes back.
 */
using UnityEngine;

public class SetCostToProperCurrency : MonoBehaviour {
	public string id; //in app id
	UILabel labelScript;
	bool currencyFound = false;
	
	// Use this for initialization
	void Awake () {
		labelScript = GetComponent<UILabel>();
		if(AndroidInAppBillingInitialize.instance){
			SetLabel(AndroidInAppBillingInitialize.instance.GetPrice(id));	
		}
	}
	
	void Update(){
		if(!currencyFound){
			if(AndroidInAppBillingInitialize.instance){
				SetLabel(AndroidInAppBillingInitialize.instance.GetPrice(id));	
			}
		}
	}
	
	void SetLabel(string currency){
		labelScript.text = currency;
		// An empty price means it is not known yet, so polling continues and the label stays blank
		// meanwhile.
		if(currency == string.Empty){
			currencyFound = false;	
		}else{
			currencyFound = true;	
		}
	}
}

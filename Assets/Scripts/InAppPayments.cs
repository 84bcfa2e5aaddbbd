/*
 * Sells and unlocks two in-app products on mobile and OUYA stores through the mobileIntegration
 * bridge, with a single persistent instance per game. Start registers the product list with the
 * store, copies the store's prices back into ProductsList and, off OUYA, restores earlier
 * purchases. requestPurchase marks a purchase as pending, and Update then polls the bridge once
 * per real-time second, sending the result to the callbacks. Every successful or restored purchase
 * ends in inAppbillingCallback, which unlocks content through the static flags extra_games_awarded
 * and GlobalData.isEditorOpen.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class InAppProduct{
	public int id;
	public string name_id;
	public string name_literal;
	public string desc_literal;
	public string price;
	public string icon;
	/// <summary>
	/// True puts the product in the second list sent to initInapps.
	/// </summary>
	public bool permanent;

	public InAppProduct(int i,string nid,string n,string d,string p,string ic,bool per){
		id=i;
		name_id=nid;
		name_literal=n;
		desc_literal=d;
		price=p;
		icon=ic;
		permanent=per;
	}

}

[Serializable]
public class InAppPayments : MonoBehaviour {
	
	[NonSerialized]
	private static InAppPayments instance=null;
	
	/// <summary>
	/// Last whole second of Time.realtimeSinceStartup that Update handled; it limits polling to
	/// once per second.
	/// </summary>
	public int previousTime=0;
	
	[NonSerialized]
	public static int responseCode=0;
	[NonSerialized]
	public const int STATE_COMPLETE_OK=0;
	[NonSerialized]
	public const int STATE_PENDING=1;
	[NonSerialized]
	public const int STATE_COMPLETE_CANCEL=2;
	[NonSerialized]
	public const int STATE_COMPLETE_FAIL=3;
	[NonSerialized]
	public const int STATE_COMPLETE_RESTORE=4;
	
	[NonSerialized]
	public static string extra_games="5_extra_games";
	[NonSerialized]
	public static bool extra_games_awarded=false;
	
	[NonSerialized]
	public static string team_editor="team_editor";
	[NonSerialized]
	public static bool is_enabled=false;
	
	[NonSerialized]
	public static string skuCode=string.Empty;
	
	[NonSerialized]
	public static string last_product_id=string.Empty;
	
	[NonSerialized]
	private static bool response_received=true;
	
	/// <summary>
	/// The static field initialisers above run first, so the extra_games and team_editor ids are
	/// already set when these entries are built.
	/// </summary>
	[NonSerialized]
	public static InAppProduct[] ProductsList=new InAppProduct[]{
		new InAppProduct(1,extra_games,"Get 4 extra games!","Get inmediately 4 more games to play now!","0.50 EUR",string.Empty,false),
		new InAppProduct(2,team_editor,"Team editor","Get full access to the team editor and unlimited team sets downloads.","1.70 EUR",string.Empty,true)
		};

	
	public static InAppPayments GetInstance () {
		return instance;
    }
	
	/// <summary>
	/// The first instance is kept and survives scene loads; any later copy destroys its whole
	/// GameObject, so the static callbacks always reach one object.
	/// </summary>
	public virtual void Awake () {
		if (instance != null && instance!=this) {
			Destroy (this.gameObject);
			return;
		} else {
			instance = this;
		}
		DontDestroyOnLoad (this.gameObject);
	}
	
	/// <summary>
	/// The OUYA branch of Update uses last_product_id to poll for this purchase until it completes.
	/// </summary>
	public static void requestPurchase(string name){
		response_received=false;
		responseCode=STATE_PENDING;
		last_product_id=name;
		if(GlobalData.isOUYA)
			mobileIntegration.startPurchaseInAppOUYA(convertOUYA(name));
		else
			mobileIntegration.startPurchaseInApp(name);
	}
	
	/// <summary>
	/// Only the extra_games id differs on OUYA; other ids pass through unchanged.
	/// </summary>
	private static string convertOUYA(string idprod){
		if(GlobalData.isOUYA && idprod==extra_games)
			return "striker_soccer_euro_extra_games";
		else
			return idprod;
	}
	

	
	public virtual void purchaseCompleteCallback(string productId) {
		response_received=true;
		mobileIntegration.unityMessageRead();
		inAppbillingCallback(productId,STATE_COMPLETE_OK);
	}

	/// <summary>
	/// Cancel and error both clear response_received and set responseCode back to STATE_PENDING
	/// without granting anything.
	/// </summary>
	public virtual void purchaseCancelledCallback(string productId){
		response_received=true;
		mobileIntegration.unityMessageRead();
		responseCode=STATE_PENDING;
	}
	
	public virtual void purchaseErrorCallback(string productId){
		response_received=true;
		mobileIntegration.unityMessageRead();
		responseCode=STATE_PENDING;
	}

	public virtual void purchaseRestoreCallbackSingleProduct(string product) {
		inAppbillingCallback(product,STATE_COMPLETE_OK);
	}
	
	/// <summary>
	/// productList is a JSON array of product ids; each entry is granted as a completed purchase.
	/// </summary>
	public virtual void purchaseRestoreCallback(string productList) {
		mobileIntegration.unityMessageRead();
		UnityScript.Lang.Array ar=(UnityScript.Lang.Array)JSONParse.JSONParse(productList);
		for(int i=0;i<ar.length;i++)
			inAppbillingCallback((string)ar[i],STATE_COMPLETE_OK);
	}
	
	public virtual void productsLoadedCallback() {
	}
	
	public static InAppProduct getInAppProduct(string productId) {
		for(int i=0; i<ProductsList.Length;i++){
			if(ProductsList[i].name_id==productId)
				return ProductsList[i];
		}
		return null;
	}
	
	/// <summary>
	/// Only STATE_COMPLETE_OK grants content, and ids that match neither product are ignored.
	/// </summary>
	public static void inAppbillingCallback(string code, int result){
		if (result == InAppPayments.STATE_COMPLETE_OK) {
			if(code==InAppPayments.extra_games){
				Debug.Log("Awarding extra_games");
				InAppPayments.extra_games_awarded=true;
			}else if(code==InAppPayments.team_editor){
				Debug.Log("Awarding team_editor");
				GlobalData.isEditorOpen=true;
			}
		}
	}
	
	public virtual void Start () {
		if(!GlobalData.isChinos){
			retrieveInAppPrices(); //si recupera la info d'inapps
			if(!GlobalData.isOUYA)
				mobileIntegration.restorePurchases();//si faig el restore d'entrada la ouya em fot fora del huid
		}
		if(!GlobalData.isLite)
			GlobalData.isEditorOpen=true;
		
	}
	
	/// <summary>
	/// Runs its body once per whole second: at 3.7 s the floor 3 exceeds previousTime 2, so
	/// previousTime becomes 3 and frames up to 4.0 s skip.
	/// </summary>
	public virtual void Update () {
		if(Mathf.Floor(Time.realtimeSinceStartup)>previousTime){
			previousTime=(int)Mathf.Floor(Time.realtimeSinceStartup);
			if(GlobalData.isOUYA){
				if(responseCode==STATE_PENDING){
					if(mobileIntegration.purchasedConsume(convertOUYA(last_product_id))){
						responseCode=STATE_COMPLETE_OK;
						purchaseCompleteCallback(last_product_id);
					}
					
				}
			}else{
				// Off OUYA the bridge reports the state and SKU of the latest purchase, and each
				// non-pending state goes to its callback.
				responseCode=mobileIntegration.getResponseState();
				skuCode=mobileIntegration.getSKU();
				switch(responseCode) {
					case STATE_COMPLETE_OK:
						purchaseCompleteCallback(skuCode);
						break;
					case STATE_PENDING:
						break;
					case STATE_COMPLETE_CANCEL:
						purchaseCancelledCallback(skuCode);
						break;
					case STATE_COMPLETE_FAIL:
						purchaseErrorCallback(skuCode);
						break;
					case STATE_COMPLETE_RESTORE:
						purchaseRestoreCallback(skuCode);
						break;
				}
			}
		}
	}
	
	public static InAppProduct getProductByNameID(string name_id){
		for(int i=0;i<ProductsList.Length;i++)
			if(ProductsList[i].name_id==name_id)
				return ProductsList[i];
		return null;
	}
	
	/// <summary>
	/// Both lists are JSON arrays of name_id strings. With the current catalogue the first is
	/// ["5_extra_games","team_editor"] and the second is ["team_editor"], because only permanent
	/// products are added to it.
	/// </summary>
	public static void retrieveInAppPrices(){
		string list_fixed="[";
		string list_consumable="[";
		for(int i=0;i<ProductsList.Length;i++){
			if(list_fixed.Length>2) list_fixed=list_fixed+",";
			list_fixed=list_fixed+"\""+ProductsList[i].name_id+"\"";
			if(list_consumable.Length>2) list_consumable=list_consumable+",";
			if(ProductsList[i].permanent) list_consumable=list_consumable+"\""+ProductsList[i].name_id+"\"";
			
			
		}
		list_fixed=list_fixed+"]";
		list_consumable=list_consumable+"]";
		string prices=mobileIntegration.initInapps(list_fixed,list_consumable,GlobalData.isOUYA);
		// An empty reply leaves the default prices; otherwise prices is a JSON object keyed by
		// name_id, and missing products keep their price.
		if(prices!=string.Empty){
			Hashtable pobj=(Hashtable)JSONParse.JSONParse(prices);
			for(int i=0;i<ProductsList.Length;i++)
				if(pobj.Contains(ProductsList[i].name_id)){
					ProductsList[i].price=(string)pobj[ProductsList[i].name_id];
					//puto eur
					ProductsList[i].price=ProductsList[i].price.Replace("€","EUR");
				}
		}
	}
	
	
}

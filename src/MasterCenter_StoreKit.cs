/*
 * Tracks purchases and soft currency in PlayerPrefs under keys made by MD5-hashing the SKU joined
 * with Application.dataPath, so the keys are hex digests rather than SKUs. StaticProduct caches an
 * owned flag that RefreshData reloads and Unlock sets, and InternalCurrency keeps a balance the
 * same way. MasterCenter_StoreKit is the persistent singleton that holds the no-ads and kids-mode
 * products. It loads their state once and unlocks whichever one SmartIAP reports as purchased.
 */
using System;
using System.Security.Cryptography;
using UnityEngine;
using System.Text;

[Serializable]
public class StaticProduct{
	string _product_sku;

	int cost;

	bool e_buyed;

	public StaticProduct(string product_sku){
		this.product_sku = product_sku;
	}

	public StaticProduct(string product_sku,int unlock_cost){
		this.product_sku = product_sku;
		cost = unlock_cost;
	}

	public string product_sku{
		get{return _product_sku;}
		set{_product_sku = value;}
	}

	public int E_Cost{
		get{return cost;}
	}

	public bool E_buyed{
		get{return this.e_buyed;}
	}

	/// <summary>
	/// Only ever sets the flag to true, so once a product is owned it stays owned in memory for the
	/// rest of the session.
	/// </summary>
	public void RefreshData(){
		if (PlayerPrefs.HasKey (this.GetMD5Hash (this.product_sku + Application.dataPath))) {
			e_buyed = true;
		}
	}
	
	public void Buy(){
		SmartIAP.Instance().Purchase(product_sku);
	}

	/// <summary>
	/// Returns true and unlocks only on an exact SKU match, so one purchase event can be passed to
	/// every product.
	/// </summary>
	public bool Validate(string e_product_sku){

		if (e_product_sku == product_sku) {
			Unlock ();
			return true;
		}	

		return false;
	}

	/// <summary>
	/// current is only compared and not deducted, so callers must subtract the cost themselves;
	/// with a cost of 0, as both store products use, any non-negative amount unlocks.
	/// </summary>
	public bool TryUnlock(int current){
		
		if(current >= cost){
			Unlock();
			return true;
		}
		
		return false;
	}

	public void Unlock(){
		PlayerPrefs.SetInt (this.GetMD5Hash (this.product_sku + Application.dataPath), 1);
		this.RefreshData ();
	}

	private string GetMD5Hash(string input){

		MD5 md5Hasher = System.Security.Cryptography.MD5.Create();
		// Each of the 16 digest bytes becomes two lowercase hex characters, so every key is 32
		// characters long.
		byte[] data = md5Hasher.ComputeHash(System.Text.Encoding.Default.GetBytes(input));
		var sBuilder = new System.Text.StringBuilder();
		for(int i = 0;i<data.Length;i++)
		{
			sBuilder.Append(data[i].ToString("x2"));
		}
		return sBuilder.ToString();
	}
}

[Serializable]
public class InternalCurrency{
	[HideInInspector]
	public string product_sku;
	int current;

	public InternalCurrency(string product_sku){
		this.product_sku = product_sku;
	}

	public int Current{
		get{return current;}
	}

	/// <summary>
	/// Leaves current unchanged when no key is stored, so a new currency reads 0.
	/// </summary>
	public void RefreshData(){
		string t_data = GetMD5Hash (this.product_sku + Application.dataPath);
		if (PlayerPrefs.HasKey (t_data)) {
			current = PlayerPrefs.GetInt (t_data);
		}
	}

	public void Add(int currency){
		string t_data = GetMD5Hash (this.product_sku + Application.dataPath);
		PlayerPrefs.SetInt (t_data, PlayerPrefs.GetInt (t_data) + currency);
		this.RefreshData ();
	}

	public bool Sub(int currency){
		bool t_validate = false;

		string t_data = GetMD5Hash (this.product_sku + Application.dataPath);
		// Refuses to go below zero: with 40 stored, Sub(50) leaves 40 and returns false, while
		// Sub(30) leaves 10 and returns true.
		if (PlayerPrefs.GetInt (t_data) >= currency) {
			PlayerPrefs.SetInt(t_data,PlayerPrefs.GetInt(t_data) - currency);
			t_validate = true;
		}

		this.RefreshData ();

		return t_validate;
	}

	private string GetMD5Hash(string input){
		
		MD5 md5Hasher = System.Security.Cryptography.MD5.Create();
		byte[] data = md5Hasher.ComputeHash(System.Text.Encoding.Default.GetBytes(input));
		var sBuilder = new System.Text.StringBuilder();
		for(int i = 0;i<data.Length;i++)
		{
			sBuilder.Append(data[i].ToString("x2"));
		}
		return sBuilder.ToString();
	}
}

public class MasterCenter_StoreKit : MonoBehaviour {
	
	private static MasterCenter_StoreKit master;
	public static bool Init = false;
	
	public static MasterCenter_StoreKit Instance{
		get{return master;}
	}

	public StaticProduct SKU_NoAds = new StaticProduct	("com.teltevia.race2.removeads",0);
	public StaticProduct SKU_Kids = new StaticProduct	("com.teltevia.race2.kidsmode",0);

	private static string[] productskus;
	
	void Awake(){
		// Init is static, so any copy created after the first, e.g. when its scene loads again, is
		// destroyed and the first one keeps running.
		if (Init && master != this) {
			Destroy (this.gameObject);
			return;
		}
		DontDestroyOnLoad(this.gameObject);
		master = this;
		if (!Init) {
			Init =true;
			
			this.RefreshDatabase();
			// Subscribed only once per process because of the Init guard; each product checks the
			// reported SKU itself.
			SmartIAP.Instance().PurchaseSucceeded += (string sku) => { SKU_NoAds.Validate(sku); SKU_Kids.Validate(sku); };
		}
	}
	
	public void RefreshDatabase () {
		SKU_NoAds.RefreshData();
		SKU_Kids.RefreshData();
	}
	
	public void RestorePurchases(){
		SmartIAP.Instance().RestoreCompletedTransactions();
	}
}

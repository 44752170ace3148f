/*
 * Holds a balance for each CurrencyType in a static dictionary owned by one persistent
 * MonoBehaviour, and saves it to an XML file after each change. Awake must run before the static
 * methods, because Save and Load read savePath through the instance it records. Awake then loads
 * the save file, or loads the bundled default and saves it at once. AddCurrency and ReduceCurrency
 * update a balance, raise OnCurrencyOwnedChanged with the new total, and save.
 */
using UnityEngine;

public enum CurrencyType{
	Coin
	,PCoin
	,Item
};

public class CurrencySystem : MonoBehaviour {
	
	private static CurrencySystem _Instance;
	
	private static SerializableDictionary<CurrencyType,float> _CurrencyOwned = new SerializableDictionary<CurrencyType, float>();
		
	private static string _DefaultSettingPath;
	public string defaultSettingPath = "xml/currencySystem/defaultCurrencySetting";
	
	public string savePath = "currencySetting.xml";
	
	public bool useDebugMode;
	
	public static event System.Action<CurrencyType,float> OnCurrencyOwnedChanged;
	
	void Awake(){
		// FindObjectsOfType counts this object too, so a second system destroys itself and leaves
		// the first one's _Instance and balances in place.
		if (FindObjectsOfType(typeof(CurrencySystem)).Length > 1) {
			Debug.Log("More than 1 currency system is not allowed");
			DestroyImmediate (gameObject);

			return;
		}
		
		_Instance = this;
		_DefaultSettingPath = defaultSettingPath;
		
		DontDestroyOnLoad(this);
		
		
		
		//default
		System.Array  enumValues = System.Enum.GetValues(typeof(CurrencyType));
		foreach(CurrencyType t in enumValues)
		{
			// Zero-fills each currency type; a successful Load or LoadDefaultSettings then
			// replaces the whole dictionary.
			_CurrencyOwned[t] = 0.0f;
		}
	
		
		if(!Load()){
			LoadDefaultSettings();
		}
	}
	
	public static void Save(){
		
		XMLSerializer.Serialize<SerializableDictionary<CurrencyType,float>>(_Instance.savePath,_CurrencyOwned);
		
	}
	
	public static bool Load(){
		if(ES2.Exists(_Instance.savePath,XMLSerializer.ES2Config)){
			_CurrencyOwned = XMLSerializer.Deserialize<SerializableDictionary<CurrencyType,float>>(_Instance.savePath);
			
			return true;
		}
		
		return false;
		
	}
	
	public static void LoadDefaultSettings(){
		_CurrencyOwned = XMLSerializer.Deserialize2<SerializableDictionary<CurrencyType,float>>(((TextAsset) Resources.Load(_DefaultSettingPath)).text);
		
		Save();
	}
	
	public static void AddCurrency(CurrencyType type,float amount){
		_CurrencyOwned[type] += amount;
		
		if(OnCurrencyOwnedChanged != null)
		{
			OnCurrencyOwnedChanged(type,_CurrencyOwned[type]);
		}
		
		Save();
	}
	
	/// <summary>
	/// Example: with 300 Coin, reducing by 500 returns false, changes nothing, raises no event and
	/// saves nothing; reducing by 300 leaves 0, since the check uses &gt;=.
	/// </summary>
	public static bool ReduceCurrency(CurrencyType type,float amount){
		
		bool hasEnoughCurrency = IsEnoughCurrency(type,amount);
		
		if(hasEnoughCurrency)
		{
			_CurrencyOwned[type] -= amount;
			
			if(OnCurrencyOwnedChanged != null)
			{
				OnCurrencyOwnedChanged(type,_CurrencyOwned[type]);
			}
			
			Save();
		}
		
		return hasEnoughCurrency;
	}
	
	public static bool IsEnoughCurrency(CurrencyType type,float targetAmount)
	{
		if(_CurrencyOwned[type] >= targetAmount)
		{
			return true;
		}
		
		return false;
	}
	
	public static float CurrencyOwned(CurrencyType type){
		return _CurrencyOwned[type];
	}

	void OnGUI(){
		if(useDebugMode){
		
			
			int multiplier = (Screen.width>320?2:1);
			
			if(GUI.Button (new Rect(150*multiplier,15*multiplier,90*multiplier,25*multiplier),"+B.Coin" ))
			{
				AddCurrency(CurrencyType.Coin,500.0f);
				Save();
				
			}
			
			if(GUI.Button (new Rect(150*multiplier,50*multiplier,90*multiplier,25*multiplier),"-B.Coin" ))
			{
				ReduceCurrency(CurrencyType.Coin,500.0f);
				Save();
			}
			
			
		}
	}

}

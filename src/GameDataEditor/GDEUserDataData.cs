/*
 * Holds one user-data record of twelve typed values (a bool, ints, floats and strings) and keeps
 * each one in step with the GDEDataManager store. Every value is stored under a composite key made
 * of the record key `_key`, an underscore and that value's key name. Property setters update the
 * backing field and write it to the store, but only when the value actually changes. LoadFromDict
 * fills the fields from a supplied dictionary and then rereads saved values. LoadFromSavedData
 * does the reread on its own. The Reset methods restore defaults in the store and then refresh the
 * matching fields from the record's dictionary.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GameDataEditor
{
/// <summary>
/// Handles all the data for GDEUserData.
/// </summary>
[Serializable]
public class GDEUserDataData : IGDEData
{
	/// <summary>
	/// Backing fields marked with SerializeField so Unity serializes them even though they are
	/// private. Code outside this class should change them through the properties, because only the
	/// setters persist changes.
	/// </summary>
	[SerializeField]
	private bool _isDayTime;
	[SerializeField]
	private int _money;
	[SerializeField]
	private int _nowlevel;
	[SerializeField]
	private int _gamePP;
	[SerializeField]
	private int _maxPP;
	[SerializeField]
	private int _unlockStarsNumber;
	[SerializeField]
	private float _ppAddTime;
	[SerializeField]
	private float _gameOil;
	[SerializeField]
	private float _MaxOil;
	[SerializeField]
	private float _oilAddTime;
	[SerializeField]
	private string _nowcar;
	[SerializeField]
	private string _nowScene;
  
	/// <summary>
	/// Leaves the record key empty. A later call to LoadFromDict or LoadFromSavedData assigns the
	/// real key.
	/// </summary>
	public GDEUserDataData()
	{		
		_key = string.Empty;
	}
	
	/// <summary>
	/// The key given here becomes the prefix of every composite key this instance reads or writes.
	/// </summary>
	public GDEUserDataData(string key)
	{		
		_key = key;
	}
	#region PROPERTY Key Names	
	/// <summary>
	/// These names serve as lookup keys inside a record dictionary and as suffixes of stored keys.
	/// For example, a record key "player" combined with moneyKey gives "player_money".
	/// </summary>
	private static string isDayTimeKey = "isDayTime";
	private static string moneyKey = "money";
	private static string nowlevelKey = "nowlevel";
	private static string gamePPKey = "gamePP";
	private static string maxPPKey = "maxPP";
	private static string unlockStarsNumberKey = "unlockStarsNumber";
	private static string ppAddTimeKey = "ppAddTime";
	private static string gameOilKey = "gameOil";
	private static string MaxOilKey = "MaxOil";
	private static string oilAddTimeKey = "oilAddTime";
	private static string nowcarKey = "nowcar";
	private static string nowSceneKey = "nowScene";
	
	#endregion
	/// <summary>
	/// All twelve properties follow the same pattern: return the field, and persist on change
	/// through the GDEDataManager setter that matches the field's type.
	/// </summary>
	public bool isDayTime
	{
		get 
		{
			return _isDayTime; 
		}
		set
		{
			// Comparing first skips the store write when the value is unchanged. For example, if
			// money is 50, setting it to 50 again makes no SetInt call.
			if (_isDayTime != value)
			{
				_isDayTime = value;		
				GDEDataManager.SetBool(_key + "_" + isDayTimeKey, _isDayTime);
			}
		}
	}
	public int money
	{
		get 
		{
			return _money; 
		}
		set
		{
			if (_money != value)
			{
				_money = value;		
				GDEDataManager.SetInt(_key + "_" + moneyKey, _money);
			}
		}
	}
	public int nowlevel
	{
		get 
		{
			return _nowlevel; 
		}
		set
		{
			if (_nowlevel != value)
			{
				_nowlevel = value;		
				GDEDataManager.SetInt(_key + "_" + nowlevelKey, _nowlevel);
			}
		}
	}
	public int gamePP
	{
		get 
		{
			return _gamePP; 
		}
		set
		{
			if (_gamePP != value)
			{
				_gamePP = value;		
				GDEDataManager.SetInt(_key + "_" + gamePPKey, _gamePP);
			}
		}
	}
	public int maxPP
	{
		get 
		{
			return _maxPP; 
		}
		set
		{
			if (_maxPP != value)
			{
				_maxPP = value;		
				GDEDataManager.SetInt(_key + "_" + maxPPKey, _maxPP);
			}
		}
	}
	public int unlockStarsNumber
	{
		get 
		{
			return _unlockStarsNumber; 
		}
		set
		{
			if (_unlockStarsNumber != value)
			{
				_unlockStarsNumber = value;		
				GDEDataManager.SetInt(_key + "_" + unlockStarsNumberKey, _unlockStarsNumber);
			}
		}
	}
	/// <summary>
	/// Float properties use exact equality, so even a tiny difference counts as a change and is
	/// written with SetFloat.
	/// </summary>
	public float ppAddTime
	{
		get 
		{
			return _ppAddTime; 
		}
		set
		{
			if (_ppAddTime != value)
			{
				_ppAddTime = value;		
				GDEDataManager.SetFloat(_key + "_" + ppAddTimeKey, _ppAddTime);
			}
		}
	}
	public float gameOil
	{
		get 
		{
			return _gameOil; 
		}
		set
		{
			if (_gameOil != value)
			{
				_gameOil = value;		
				GDEDataManager.SetFloat(_key + "_" + gameOilKey, _gameOil);
			}
		}
	}
	public float MaxOil
	{
		get 
		{
			return _MaxOil; 
		}
		set
		{
			if (_MaxOil != value)
			{
				_MaxOil = value;		
				GDEDataManager.SetFloat(_key + "_" + MaxOilKey, _MaxOil);
			}
		}
	}
	public float oilAddTime
	{
		get 
		{
			return _oilAddTime; 
		}
		set
		{
			if (_oilAddTime != value)
			{
				_oilAddTime = value;		
				GDEDataManager.SetFloat(_key + "_" + oilAddTimeKey, _oilAddTime);
			}
		}
	}
	/// <summary>
	/// For strings, != compares text, not instances. Assigning equal text held in another string
	/// object causes no write, while changing between null and any text does.
	/// </summary>
	public string nowcar
	{
		get 
		{
			return _nowcar; 
		}
		set
		{
			if (_nowcar != value)
			{
				_nowcar = value;		
				GDEDataManager.SetString(_key + "_" + nowcarKey, _nowcar);
			}
		}
	}
	public string nowScene
	{
		get 
		{
			return _nowScene; 
		}
		set
		{
			if (_nowScene != value)
			{
				_nowScene = value;		
				GDEDataManager.SetString(_key + "_" + nowSceneKey, _nowScene);
			}
		}
	}

  
  	#region LOADING
	/// <summary>
	/// Sets the record key first so that the composite keys built afterwards use the new key.
	/// </summary>
	public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
	{
		_key = dataKey;
		// With no dictionary, the fields are taken from saved data alone, using whatever values
		// they already hold as the second argument of each read.
		if(dict == null)
		{
			LoadFromSavedData(dataKey);
		}
		else
		{
			// Dictionary values are read by plain key names, without the record-key prefix.
			dict.TryGetBool(isDayTimeKey, out _isDayTime);
			dict.TryGetInt(moneyKey, out _money);
			dict.TryGetInt(nowlevelKey, out _nowlevel);
			dict.TryGetInt(gamePPKey, out _gamePP);
			dict.TryGetInt(maxPPKey, out _maxPP);
			dict.TryGetInt(unlockStarsNumberKey, out _unlockStarsNumber);
			dict.TryGetFloat(ppAddTimeKey, out _ppAddTime);
			dict.TryGetFloat(gameOilKey, out _gameOil);
			dict.TryGetFloat(MaxOilKey, out _MaxOil);
			dict.TryGetFloat(oilAddTimeKey, out _oilAddTime);
			dict.TryGetString(nowcarKey, out _nowcar);
			dict.TryGetString(nowSceneKey, out _nowScene);
			
			// Called after the dictionary reads so that saved values are applied on top of the
			// dictionary values. Each field's dictionary value becomes the second argument of its
			// saved-data read.
			LoadFromSavedData(dataKey);
		}
	}
	
	public override void LoadFromSavedData(string dataKey)
	{
		// Setting the key again here makes this method usable on its own, not only through
		// LoadFromDict.
		_key = dataKey;
		// Each Get call receives the composite key and the field's current value, then assigns the
		// result back to the field. The twelve reads are independent of one another.
		_isDayTime = GDEDataManager.GetBool(_key + "_" + isDayTimeKey, _isDayTime);
		_money = GDEDataManager.GetInt(_key + "_" + moneyKey, _money);
		_nowlevel = GDEDataManager.GetInt(_key + "_" + nowlevelKey, _nowlevel);
		_gamePP = GDEDataManager.GetInt(_key + "_" + gamePPKey, _gamePP);
		_maxPP = GDEDataManager.GetInt(_key + "_" + maxPPKey, _maxPP);
		_unlockStarsNumber = GDEDataManager.GetInt(_key + "_" + unlockStarsNumberKey, _unlockStarsNumber);
		_ppAddTime = GDEDataManager.GetFloat(_key + "_" + ppAddTimeKey, _ppAddTime);
		_gameOil = GDEDataManager.GetFloat(_key + "_" + gameOilKey, _gameOil);
		_MaxOil = GDEDataManager.GetFloat(_key + "_" + MaxOilKey, _MaxOil);
		_oilAddTime = GDEDataManager.GetFloat(_key + "_" + oilAddTimeKey, _oilAddTime);
		_nowcar = GDEDataManager.GetString(_key + "_" + nowcarKey, _nowcar);
		_nowScene = GDEDataManager.GetString(_key + "_" + nowSceneKey, _nowScene);
	}
	#endregion
	#region RESETS
	/// <summary>
	/// The order matters: the stored value is reset first, and only then is the record dictionary
	/// fetched, so the field is refreshed from that dictionary rather than left holding its old
	/// value.
	/// </summary>
	public void Reset_isDayTime()
	{
		GDEDataManager.ResetToDefault(_key, isDayTimeKey);
		Dictionary<string, object> dict;
		GDEDataManager.Get(_key, out dict);
		// Only this field is refreshed, and the setter is bypassed, so this assignment triggers no
		// further SetBool write.
		dict.TryGetBool(isDayTimeKey, out _isDayTime);
	}
	public void Reset_money()
	{
		GDEDataManager.ResetToDefault(_key, moneyKey);
		Dictionary<string, object> dict;
		GDEDataManager.Get(_key, out dict);
		dict.TryGetInt(moneyKey, out _money);
	}
	public void Reset_nowlevel()
	{
		GDEDataManager.ResetToDefault(_key, nowlevelKey);
		Dictionary<string, object> dict;
		GDEDataManager.Get(_key, out dict);
		dict.TryGetInt(nowlevelKey, out _nowlevel);
	}
	public void Reset_gamePP()
	{
		GDEDataManager.ResetToDefault(_key, gamePPKey);
		Dictionary<string, object> dict;
		GDEDataManager.Get(_key, out dict);
		dict.TryGetInt(gamePPKey, out _gamePP);
	}
	public void Reset_maxPP()
	{
		GDEDataManager.ResetToDefault(_key, maxPPKey);
		Dictionary<string, object> dict;
		GDEDataManager.Get(_key, out dict);
		dict.TryGetInt(maxPPKey, out _maxPP);
	}
	public void Reset_unlockStarsNumber()
	{
		GDEDataManager.ResetToDefault(_key, unlockStarsNumberKey);
		Dictionary<string, object> dict;
		GDEDataManager.Get(_key, out dict);
		dict.TryGetInt(unlockStarsNumberKey, out _unlockStarsNumber);
	}
	public void Reset_ppAddTime()
	{
		GDEDataManager.ResetToDefault(_key, ppAddTimeKey);
		Dictionary<string, object> dict;
		GDEDataManager.Get(_key, out dict);
		dict.TryGetFloat(ppAddTimeKey, out _ppAddTime);
	}
	public void Reset_gameOil()
	{
		GDEDataManager.ResetToDefault(_key, gameOilKey);
		Dictionary<string, object> dict;
		GDEDataManager.Get(_key, out dict);
		dict.TryGetFloat(gameOilKey, out _gameOil);
	}
	public void Reset_MaxOil()
	{
		GDEDataManager.ResetToDefault(_key, MaxOilKey);
		Dictionary<string, object> dict;
		GDEDataManager.Get(_key, out dict);
		dict.TryGetFloat(MaxOilKey, out _MaxOil);
	}
	public void Reset_oilAddTime()
	{
		GDEDataManager.ResetToDefault(_key, oilAddTimeKey);
		Dictionary<string, object> dict;
		GDEDataManager.Get(_key, out dict);
		dict.TryGetFloat(oilAddTimeKey, out _oilAddTime);
	}
	/// <summary>
	/// String resets work like the others, with TryGetString filling the field from the dictionary
	/// under the plain key name.
	/// </summary>
	public void Reset_nowcar()
	{
		GDEDataManager.ResetToDefault(_key, nowcarKey);
		Dictionary<string, object> dict;
		GDEDataManager.Get(_key, out dict);
		dict.TryGetString(nowcarKey, out _nowcar);
	}
	public void Reset_nowScene()
	{
		GDEDataManager.ResetToDefault(_key, nowSceneKey);
		Dictionary<string, object> dict;
		GDEDataManager.Get(_key, out dict);
		dict.TryGetString(nowSceneKey, out _nowScene);
	}
	/// <summary>
	/// Resets all twelve keys, in an order that differs from the field declarations; this does not
	/// matter because each reset touches only its own key.
	/// </summary>
	public void ResetAll()
	{
	  GDEDataManager.ResetToDefault(_key, moneyKey);
	  GDEDataManager.ResetToDefault(_key, nowlevelKey);
	  GDEDataManager.ResetToDefault(_key, nowcarKey);
	  GDEDataManager.ResetToDefault(_key, nowSceneKey);
	  GDEDataManager.ResetToDefault(_key, isDayTimeKey);
	  GDEDataManager.ResetToDefault(_key, gamePPKey);
	  GDEDataManager.ResetToDefault(_key, maxPPKey);
	  GDEDataManager.ResetToDefault(_key, ppAddTimeKey);
	  GDEDataManager.ResetToDefault(_key, unlockStarsNumberKey);
	  GDEDataManager.ResetToDefault(_key, gameOilKey);
	  GDEDataManager.ResetToDefault(_key, MaxOilKey);
	  GDEDataManager.ResetToDefault(_key, oilAddTimeKey);
	  // A single reload refreshes every field: LoadFromDict reads from the fetched dictionary and
	  // then rereads saved values, rather than calling each Reset method, which would fetch the
	  // dictionary twelve times.
	  Dictionary<string, object> dict;
	  GDEDataManager.Get(_key, out dict);
	  LoadFromDict(_key, dict);
	}
	#endregion
}
}

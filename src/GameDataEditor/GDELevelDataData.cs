/*
 * Holds one level record of thirteen values, one bool, five ints, five floats and two strings,
 * each mirrored into GDEDataManager storage. LoadFromDict takes dictionary values as defaults and
 * then lets saved values override them; LoadFromSavedData does only the second step. Setters save
 * a changed value under the record key, an underscore and the field name, for example
 * level3_nowStars. The Reset methods restore a default through GDEDataManager and read it back
 * into the matching field, and ResetAll does this for all thirteen fields before reloading the
 * record, so _key must be set before any of them run.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GameDataEditor
{
    [System.Serializable]
    public class GDELevelDataData : IGDEData
    {
        /// <summary>
        /// Private fields hold the live values; SerializeField lets Unity serialize them, while
        /// outside code reaches them through the properties.
        /// </summary>
        [SerializeField]
        private bool					_isunlcok;
        [SerializeField]
        private int					_unlockMoney;
        [SerializeField]
        private int					_hp;
        [SerializeField]
        private int					_nowStars;
        [SerializeField]
        private int					_money;
        [SerializeField]
        private int					_extarMoney;
        [SerializeField]
        private float					_Time;
        [SerializeField]
        private float					_g3st;
        [SerializeField]
        private float					_g2st;
        [SerializeField]
        private float					_g1st;
        [SerializeField]
        private float					_best;
        [SerializeField]
        private string					_showName;
        [SerializeField]
        private string					_belongscene;

        /// <summary>
        /// Starts with an empty key; until a load sets _key, the setters would write keys such as
        /// _hp.
        /// </summary>
        public GDELevelDataData()
        {
            _key = string.Empty;
        }

        /// <summary>
        /// Sets only the key; every field stays at its type default (false, 0, 0f or null) until
        /// LoadFromDict or LoadFromSavedData runs.
        /// </summary>
        public GDELevelDataData(string key)
        {
            _key = key;
        }

        /// <summary>
        /// Each name is both the dictionary key and the storage suffix; TimeKey is capitalised, so
        /// the key level2 gives the storage key level2_Time with a capital T.
        /// </summary>
        private static string isunlcokKey = "isunlcok";
        private static string unlockMoneyKey = "unlockMoney";
        private static string hpKey = "hp";
        private static string nowStarsKey = "nowStars";
        private static string moneyKey = "money";
        private static string extarMoneyKey = "extarMoney";
        private static string TimeKey = "Time";
        private static string g3stKey = "g3st";
        private static string g2stKey = "g2st";
        private static string g1stKey = "g1st";
        private static string bestKey = "best";
        private static string showNameKey = "showName";
        private static string belongsceneKey = "belongscene";

        public bool isunlcok
        {
            get
            {
                return _isunlcok;
            }
                        
            set
            {
                // Saves only on a change, so setting isunlcok to true when it is already true
                // writes nothing.
                if (_isunlcok != value)
                {
                    _isunlcok = value;
                    						GDEDataManager.SetBool(_key + "_" + isunlcokKey, _isunlcok);
                }
            }
        }
        public int unlockMoney
        {
            get
            {
                return _unlockMoney;
            }
                        
            set
            {
                // Int setters compare exactly; setting unlockMoney from 100 to 100 skips SetInt,
                // while 100 to 150 stores 150 under the record key plus _unlockMoney.
                if (_unlockMoney != value)
                {
                    _unlockMoney = value;
                    						GDEDataManager.SetInt(_key + "_" + unlockMoneyKey, _unlockMoney);
                }
            }
        }
        public int hp
        {
            get
            {
                return _hp;
            }
                        
            set
            {
                if (_hp != value)
                {
                    _hp = value;
                    						GDEDataManager.SetInt(_key + "_" + hpKey, _hp);
                }
            }
        }
        public int nowStars
        {
            get
            {
                return _nowStars;
            }
                        
            set
            {
                if (_nowStars != value)
                {
                    _nowStars = value;
                    						GDEDataManager.SetInt(_key + "_" + nowStarsKey, _nowStars);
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
        /// <summary>
        /// extarMoney is saved separately from money under its own suffix, and changing one never
        /// writes the other.
        /// </summary>
        public int extarMoney
        {
            get
            {
                return _extarMoney;
            }
                        
            set
            {
                if (_extarMoney != value)
                {
                    _extarMoney = value;
                    						GDEDataManager.SetInt(_key + "_" + extarMoneyKey, _extarMoney);
                }
            }
        }
        /// <summary>
        /// Inside this class the property name Time hides UnityEngine.Time, so code added here must
        /// write UnityEngine.Time to reach the engine clock.
        /// </summary>
        public float Time
        {
            get
            {
                return _Time;
            }
                        
            set
            {
                // Float != is an exact comparison, so even a tiny change such as 1.5 to 1.5000001
                // is saved, and NaN never equals itself, so assigning NaN writes every time.
                if (_Time != value)
                {
                    _Time = value;
                    						GDEDataManager.SetFloat(_key + "_" + TimeKey, _Time);
                }
            }
        }
        /// <summary>
        /// g3st, g2st and g1st share one pattern: each has its own storage key and reset method,
        /// and nothing here ties their values to each other.
        /// </summary>
        public float g3st
        {
            get
            {
                return _g3st;
            }
                        
            set
            {
                if (_g3st != value)
                {
                    _g3st = value;
                    						GDEDataManager.SetFloat(_key + "_" + g3stKey, _g3st);
                }
            }
        }
        public float g2st
        {
            get
            {
                return _g2st;
            }
                        
            set
            {
                if (_g2st != value)
                {
                    _g2st = value;
                    						GDEDataManager.SetFloat(_key + "_" + g2stKey, _g2st);
                }
            }
        }
        public float g1st
        {
            get
            {
                return _g1st;
            }
                        
            set
            {
                if (_g1st != value)
                {
                    _g1st = value;
                    						GDEDataManager.SetFloat(_key + "_" + g1stKey, _g1st);
                }
            }
        }
        public float best
        {
            get
            {
                return _best;
            }
                        
            set
            {
                // The setter keeps no ordering: any different value, larger or smaller, replaces
                // the stored best, and callers decide whether a new result counts.
                if (_best != value)
                {
                    _best = value;
                    						GDEDataManager.SetFloat(_key + "_" + bestKey, _best);
                }
            }
        }
        public string showName
        {
            get
            {
                return _showName;
            }
                        
            set
            {
                if (_showName != value)
                {
                    _showName = value;
                    						GDEDataManager.SetString(_key + "_" + showNameKey, _showName);
                }
            }
        }
        public string belongscene
        {
            get
            {
                return _belongscene;
            }
                        
            set
            {
                // Strings compare by content; changing belongscene from scene1 to scene2 calls
                // SetString with the new name.
                if (_belongscene != value)
                {
                    _belongscene = value;
                    						GDEDataManager.SetString(_key + "_" + belongsceneKey, _belongscene);
                }
            }
        }

        /// <summary>
        /// This is the full load path; it sets _key first, so every later storage key uses the new
        /// record name.
        /// </summary>
        public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
        {
            _key = dataKey;

            // A null dictionary skips the dictionary step, so only saved values can change the
            // fields.
            if (dict == null)
            {
                LoadFromSavedData(dataKey);
                return;
            }

            // The thirteen TryGet calls each read their own key into a field of matching type, so
            // their order does not affect the result.
            dict.TryGetBool(isunlcokKey, out _isunlcok);
            dict.TryGetInt(unlockMoneyKey, out _unlockMoney);
            dict.TryGetInt(hpKey, out _hp);
            dict.TryGetInt(nowStarsKey, out _nowStars);
            dict.TryGetInt(moneyKey, out _money);
            dict.TryGetInt(extarMoneyKey, out _extarMoney);
            dict.TryGetFloat(TimeKey, out _Time);
            dict.TryGetFloat(g3stKey, out _g3st);
            dict.TryGetFloat(g2stKey, out _g2st);
            dict.TryGetFloat(g1stKey, out _g1st);
            dict.TryGetFloat(bestKey, out _best);
            dict.TryGetString(showNameKey, out _showName);
            dict.TryGetString(belongsceneKey, out _belongscene);

            // replace loaded value with saved value
            LoadFromSavedData(dataKey);
        }

        /// <summary>
        /// Each getter receives the field's current value as its default, so dictionary values
        /// loaded just before survive wherever storage holds nothing.
        /// </summary>
        public override void LoadFromSavedData(string dataKey)
        {
            _key = dataKey;

            _isunlcok = GDEDataManager.GetBool(_key + "_" + isunlcokKey, _isunlcok);
            _unlockMoney = GDEDataManager.GetInt(_key + "_" + unlockMoneyKey, _unlockMoney);
            _hp = GDEDataManager.GetInt(_key + "_" + hpKey, _hp);
            _nowStars = GDEDataManager.GetInt(_key + "_" + nowStarsKey, _nowStars);
            _money = GDEDataManager.GetInt(_key + "_" + moneyKey, _money);
            _extarMoney = GDEDataManager.GetInt(_key + "_" + extarMoneyKey, _extarMoney);
            _Time = GDEDataManager.GetFloat(_key + "_" + TimeKey, _Time);
            _g3st = GDEDataManager.GetFloat(_key + "_" + g3stKey, _g3st);
            _g2st = GDEDataManager.GetFloat(_key + "_" + g2stKey, _g2st);
            _g1st = GDEDataManager.GetFloat(_key + "_" + g1stKey, _g1st);
            _best = GDEDataManager.GetFloat(_key + "_" + bestKey, _best);
            _showName = GDEDataManager.GetString(_key + "_" + showNameKey, _showName);
            _belongscene = GDEDataManager.GetString(_key + "_" + belongsceneKey, _belongscene);
        }

        /// <summary>
        /// Resets one field: ResetToDefault is asked to reset isunlcok for this record, then the
        /// dictionary fetched by _key supplies the value copied into the field.
        /// </summary>
        public void Reset_isunlcok()
        {
            GDEDataManager.ResetToDefault(_key, isunlcokKey);

            // The new Dictionary is replaced through the out argument of Get, so the field takes
            // whatever Get returns for _key.
            var dict = new Dictionary<string, object>();
            GDEDataManager.Get(_key, out dict);
            dict.TryGetBool(isunlcokKey, out _isunlcok);
        }
        public void Reset_unlockMoney()
        {
            GDEDataManager.ResetToDefault(_key, unlockMoneyKey);

            var dict = new Dictionary<string, object>();
            GDEDataManager.Get(_key, out dict);
            dict.TryGetInt(unlockMoneyKey, out _unlockMoney);
        }
        /// <summary>
        /// Resetting hp leaves every other field untouched, including values that were loaded
        /// together with it.
        /// </summary>
        public void Reset_hp()
        {
            GDEDataManager.ResetToDefault(_key, hpKey);

            var dict = new Dictionary<string, object>();
            GDEDataManager.Get(_key, out dict);
            dict.TryGetInt(hpKey, out _hp);
        }
        public void Reset_nowStars()
        {
            GDEDataManager.ResetToDefault(_key, nowStarsKey);

            var dict = new Dictionary<string, object>();
            GDEDataManager.Get(_key, out dict);
            dict.TryGetInt(nowStarsKey, out _nowStars);
        }
        public void Reset_money()
        {
            GDEDataManager.ResetToDefault(_key, moneyKey);

            var dict = new Dictionary<string, object>();
            GDEDataManager.Get(_key, out dict);
            dict.TryGetInt(moneyKey, out _money);
        }
        public void Reset_extarMoney()
        {
            GDEDataManager.ResetToDefault(_key, extarMoneyKey);

            var dict = new Dictionary<string, object>();
            GDEDataManager.Get(_key, out dict);
            dict.TryGetInt(extarMoneyKey, out _extarMoney);
        }
        /// <summary>
        /// Reset_Time reads back with TryGetFloat, matching the float type the setter and the
        /// loaders use for this key.
        /// </summary>
        public void Reset_Time()
        {
            GDEDataManager.ResetToDefault(_key, TimeKey);

            var dict = new Dictionary<string, object>();
            GDEDataManager.Get(_key, out dict);
            dict.TryGetFloat(TimeKey, out _Time);
        }
        public void Reset_g3st()
        {
            GDEDataManager.ResetToDefault(_key, g3stKey);

            var dict = new Dictionary<string, object>();
            GDEDataManager.Get(_key, out dict);
            dict.TryGetFloat(g3stKey, out _g3st);
        }
        public void Reset_g2st()
        {
            GDEDataManager.ResetToDefault(_key, g2stKey);

            var dict = new Dictionary<string, object>();
            GDEDataManager.Get(_key, out dict);
            dict.TryGetFloat(g2stKey, out _g2st);
        }
        public void Reset_g1st()
        {
            GDEDataManager.ResetToDefault(_key, g1stKey);

            var dict = new Dictionary<string, object>();
            GDEDataManager.Get(_key, out dict);
            dict.TryGetFloat(g1stKey, out _g1st);
        }
        public void Reset_best()
        {
            GDEDataManager.ResetToDefault(_key, bestKey);

            var dict = new Dictionary<string, object>();
            GDEDataManager.Get(_key, out dict);
            dict.TryGetFloat(bestKey, out _best);
        }
        public void Reset_showName()
        {
            GDEDataManager.ResetToDefault(_key, showNameKey);

            var dict = new Dictionary<string, object>();
            GDEDataManager.Get(_key, out dict);
            dict.TryGetString(showNameKey, out _showName);
        }
        public void Reset_belongscene()
        {
            GDEDataManager.ResetToDefault(_key, belongsceneKey);

            var dict = new Dictionary<string, object>();
            GDEDataManager.Get(_key, out dict);
            dict.TryGetString(belongsceneKey, out _belongscene);
        }
        /// <summary>
        /// Thirteen resets run in an order unlike the declaration order, each for one field; then
        /// one Get and a full LoadFromDict follow, which also sets _key again and reapplies any
        /// saved values still present.
        /// </summary>
        public void ResetAll()
        {
            // Reset values     
    				GDEDataManager.ResetToDefault(_key, isunlcokKey);
    				GDEDataManager.ResetToDefault(_key, showNameKey);
    				GDEDataManager.ResetToDefault(_key, belongsceneKey);
    				GDEDataManager.ResetToDefault(_key, unlockMoneyKey);
    				GDEDataManager.ResetToDefault(_key, TimeKey);
    				GDEDataManager.ResetToDefault(_key, g3stKey);
    				GDEDataManager.ResetToDefault(_key, g2stKey);
    				GDEDataManager.ResetToDefault(_key, g1stKey);
    				GDEDataManager.ResetToDefault(_key, hpKey);
    				GDEDataManager.ResetToDefault(_key, nowStarsKey);
    				GDEDataManager.ResetToDefault(_key, moneyKey);
    				GDEDataManager.ResetToDefault(_key, extarMoneyKey);
    				GDEDataManager.ResetToDefault(_key, bestKey);
    		
            var dict = new Dictionary<string, object>();
            GDEDataManager.Get(_key, out dict);
            // If Get leaves dict null, LoadFromDict falls back to saved data only.
            LoadFromDict(_key, dict);
        }
    }
}

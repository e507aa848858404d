/*
 * Holds one goods record with a price, a scene name, a sprite texture name and an English name,
 * and keeps each value in step with GDEDataManager storage. Values arrive through LoadFromDict,
 * which takes defaults from a dictionary and then lets any saved values override them, or through
 * LoadFromSavedData alone. Each setter writes a changed value back under a storage key made of the
 * record key, an underscore and the field name. The Reset methods ask GDEDataManager to restore
 * defaults and then read them back, so _key must be set by a constructor or a load before they
 * run.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GameDataEditor
{
    /// <summary>
    /// Serializable, together with the SerializeField attributes below, lets Unity serialize the
    /// private values with the object.
    /// </summary>
    [System.Serializable]
    public class GDEGoodInfoData : IGDEData
    {
        [SerializeField]
        private int					_money;
        [SerializeField]
        private string					_sceneName;
        [SerializeField]
        private string					_spriteTexture;
        [SerializeField]
        private string					_englishName;

        /// <summary>
        /// With an empty key, storage keys begin with the underscore, such as _money, until
        /// LoadFromDict or LoadFromSavedData assigns the real key.
        /// </summary>
        public GDEGoodInfoData()
        {
            _key = string.Empty;
        }

        public GDEGoodInfoData(string key)
        {
            _key = key;
        }

        /// <summary>
        /// These names serve both as dictionary keys and as the suffix of storage keys; a record
        /// key shop1 with moneyKey gives shop1_money.
        /// </summary>
        private static string moneyKey = "money";
        private static string sceneNameKey = "sceneName";
        private static string spriteTextureKey = "spriteTexture";
        private static string englishNameKey = "englishName";

        public int money
        {
            get
            {
                return _money;
            }
                        
            set
            {
                // The setter writes only when the value differs, so assigning the same price again
                // makes no storage call.
                if (_money != value)
                {
                    _money = value;
                    						GDEDataManager.SetInt(_key + "_" + moneyKey, _money);
                }
            }
        }
        public string sceneName
        {
            get
            {
                return _sceneName;
            }
                        
            set
            {
                // String != compares contents, so only a different text reaches SetString; null
                // and the empty string count as different from each other.
                if (_sceneName != value)
                {
                    _sceneName = value;
                    						GDEDataManager.SetString(_key + "_" + sceneNameKey, _sceneName);
                }
            }
        }
        public string spriteTexture
        {
            get
            {
                return _spriteTexture;
            }
                        
            set
            {
                if (_spriteTexture != value)
                {
                    _spriteTexture = value;
                    						GDEDataManager.SetString(_key + "_" + spriteTextureKey, _spriteTexture);
                }
            }
        }
        public string englishName
        {
            get
            {
                return _englishName;
            }
                        
            set
            {
                if (_englishName != value)
                {
                    _englishName = value;
                    						GDEDataManager.SetString(_key + "_" + englishNameKey, _englishName);
                }
            }
        }

        public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
        {
            _key = dataKey;

            if (dict == null)
            {
                LoadFromSavedData(dataKey);
                return;
            }

            // Dictionary values fill the fields first. LoadFromSavedData then passes each field as
            // its fallback, so a field with no saved value keeps its dictionary value.
            dict.TryGetInt(moneyKey, out _money);
            dict.TryGetString(sceneNameKey, out _sceneName);
            dict.TryGetString(spriteTextureKey, out _spriteTexture);
            dict.TryGetString(englishNameKey, out _englishName);

            // replace loaded value with saved value
            LoadFromSavedData(dataKey);
        }

        public override void LoadFromSavedData(string dataKey)
        {
            _key = dataKey;

            _money = GDEDataManager.GetInt(_key + "_" + moneyKey, _money);
            _sceneName = GDEDataManager.GetString(_key + "_" + sceneNameKey, _sceneName);
            _spriteTexture = GDEDataManager.GetString(_key + "_" + spriteTextureKey, _spriteTexture);
            _englishName = GDEDataManager.GetString(_key + "_" + englishNameKey, _englishName);
        }

        /// <summary>
        /// Restores the default through GDEDataManager, then fetches the record dictionary again by
        /// _key and copies only money out of it; the other fields keep their current values.
        /// </summary>
        public void Reset_money()
        {
            GDEDataManager.ResetToDefault(_key, moneyKey);

            var dict = new Dictionary<string, object>();
            GDEDataManager.Get(_key, out dict);
            dict.TryGetInt(moneyKey, out _money);
        }
        public void Reset_sceneName()
        {
            GDEDataManager.ResetToDefault(_key, sceneNameKey);

            var dict = new Dictionary<string, object>();
            GDEDataManager.Get(_key, out dict);
            dict.TryGetString(sceneNameKey, out _sceneName);
        }
        public void Reset_spriteTexture()
        {
            GDEDataManager.ResetToDefault(_key, spriteTextureKey);

            var dict = new Dictionary<string, object>();
            GDEDataManager.Get(_key, out dict);
            dict.TryGetString(spriteTextureKey, out _spriteTexture);
        }
        public void Reset_englishName()
        {
            GDEDataManager.ResetToDefault(_key, englishNameKey);

            var dict = new Dictionary<string, object>();
            GDEDataManager.Get(_key, out dict);
            dict.TryGetString(englishNameKey, out _englishName);
        }
        /// <summary>
        /// Resets all four fields, then reloads through LoadFromDict, which applies the fresh
        /// dictionary and afterwards any saved values still found in storage.
        /// </summary>
        public void ResetAll()
        {
            // Reset values     
    				GDEDataManager.ResetToDefault(_key, sceneNameKey);
    				GDEDataManager.ResetToDefault(_key, moneyKey);
    				GDEDataManager.ResetToDefault(_key, spriteTextureKey);
    				GDEDataManager.ResetToDefault(_key, englishNameKey);
    		
            var dict = new Dictionary<string, object>();
            GDEDataManager.Get(_key, out dict);
            LoadFromDict(_key, dict);
        }
    }
}

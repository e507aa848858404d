/*
 * Holds one item record with an unlock flag, a price, a resource name, an icon name and a paint
 * colour, mirrored into GDEDataManager storage. LoadFromDict reads dictionary values and then
 * overlays saved ones. Each setter saves a changed value under the record key, an underscore and
 * the field name, and each Reset method restores one default and reads it back. ResetAll does this
 * for every field and then reloads the whole record. The same key must stay in _key between
 * loading and later writes, because every storage key is built from it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GameDataEditor
{
    [System.Serializable]
    public class GDEItemData : IGDEData
    {
        /// <summary>
        /// Field names keep the spelling of their key strings. Changing a key string would stop
        /// values saved under the previous name from being found.
        /// </summary>
        [SerializeField]
        private bool					_isunlcok;
        [SerializeField]
        private int					_money;
        [SerializeField]
        private string					_resouce;
        [SerializeField]
        private string					_icon;
        [SerializeField]
        private Color					_paintcolor;

        /// <summary>
        /// Leaves the key empty; a load call must set it before the setters run, or values are
        /// saved under keys such as _icon.
        /// </summary>
        public GDEItemData()
        {
            _key = string.Empty;
        }

        public GDEItemData(string key)
        {
            _key = key;
        }

        /// <summary>
        /// These serve as dictionary keys and as storage suffixes; for the key car1_Paint1,
        /// paintcolorKey gives the storage key car1_Paint1_paintcolor.
        /// </summary>
        private static string isunlcokKey = "isunlcok";
        private static string moneyKey = "money";
        private static string resouceKey = "resouce";
        private static string iconKey = "icon";
        private static string paintcolorKey = "paintcolor";

        public bool isunlcok
        {
            get
            {
                return _isunlcok;
            }
                        
            set
            {
                // The bool setter stores only when the flag flips from false to true or back;
                // assigning the same value again causes no write.
                if (_isunlcok != value)
                {
                    _isunlcok = value;
                    						GDEDataManager.SetBool(_key + "_" + isunlcokKey, _isunlcok);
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
        public string resouce
        {
            get
            {
                return _resouce;
            }
                        
            set
            {
                if (_resouce != value)
                {
                    _resouce = value;
                    						GDEDataManager.SetString(_key + "_" + resouceKey, _resouce);
                }
            }
        }
        public string icon
        {
            get
            {
                return _icon;
            }
                        
            set
            {
                if (_icon != value)
                {
                    _icon = value;
                    						GDEDataManager.SetString(_key + "_" + iconKey, _icon);
                }
            }
        }
        public Color paintcolor
        {
            get
            {
                return _paintcolor;
            }
                        
            set
            {
                // Unity's Color != operator decides what counts as a change here, and only then is
                // SetColor called with the new colour.
                if (_paintcolor != value)
                {
                    _paintcolor = value;
                    						GDEDataManager.SetColor(_key + "_" + paintcolorKey, _paintcolor);
                }
            }
        }

        public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
        {
            _key = dataKey;

            // With no dictionary, the fields keep their current values as fallbacks, and only
            // saved data can replace them.
            if (dict == null)
            {
                LoadFromSavedData(dataKey);
                return;
            }

            dict.TryGetBool(isunlcokKey, out _isunlcok);
            dict.TryGetInt(moneyKey, out _money);
            dict.TryGetString(resouceKey, out _resouce);
            dict.TryGetString(iconKey, out _icon);
            dict.TryGetColor(paintcolorKey, out _paintcolor);

            // replace loaded value with saved value
            LoadFromSavedData(dataKey);
        }

        /// <summary>
        /// Each GetX call passes the current field as its default, so a field without a saved entry
        /// keeps whatever it held before.
        /// </summary>
        public override void LoadFromSavedData(string dataKey)
        {
            _key = dataKey;

            _isunlcok = GDEDataManager.GetBool(_key + "_" + isunlcokKey, _isunlcok);
            _money = GDEDataManager.GetInt(_key + "_" + moneyKey, _money);
            _resouce = GDEDataManager.GetString(_key + "_" + resouceKey, _resouce);
            _icon = GDEDataManager.GetString(_key + "_" + iconKey, _icon);
            _paintcolor = GDEDataManager.GetColor(_key + "_" + paintcolorKey, _paintcolor);
        }

        public void Reset_isunlcok()
        {
            GDEDataManager.ResetToDefault(_key, isunlcokKey);

            var dict = new Dictionary<string, object>();
            GDEDataManager.Get(_key, out dict);
            dict.TryGetBool(isunlcokKey, out _isunlcok);
        }
        public void Reset_money()
        {
            GDEDataManager.ResetToDefault(_key, moneyKey);

            var dict = new Dictionary<string, object>();
            GDEDataManager.Get(_key, out dict);
            dict.TryGetInt(moneyKey, out _money);
        }
        public void Reset_resouce()
        {
            GDEDataManager.ResetToDefault(_key, resouceKey);

            var dict = new Dictionary<string, object>();
            GDEDataManager.Get(_key, out dict);
            dict.TryGetString(resouceKey, out _resouce);
        }
        public void Reset_icon()
        {
            GDEDataManager.ResetToDefault(_key, iconKey);

            var dict = new Dictionary<string, object>();
            GDEDataManager.Get(_key, out dict);
            dict.TryGetString(iconKey, out _icon);
        }
        public void Reset_paintcolor()
        {
            // After ResetToDefault, the dictionary returned by Get is the source of the default
            // colour, and only this one field is updated from it.
            GDEDataManager.ResetToDefault(_key, paintcolorKey);

            var dict = new Dictionary<string, object>();
            GDEDataManager.Get(_key, out dict);
            dict.TryGetColor(paintcolorKey, out _paintcolor);
        }
        /// <summary>
        /// All five resets run before a single Get, and LoadFromDict then reassigns the key and all
        /// fields, including any saved values still present.
        /// </summary>
        public void ResetAll()
        {
            // Reset values     
    				GDEDataManager.ResetToDefault(_key, isunlcokKey);
    				GDEDataManager.ResetToDefault(_key, moneyKey);
    				GDEDataManager.ResetToDefault(_key, resouceKey);
    				GDEDataManager.ResetToDefault(_key, iconKey);
    				GDEDataManager.ResetToDefault(_key, paintcolorKey);
    		
            var dict = new Dictionary<string, object>();
            GDEDataManager.Get(_key, out dict);
            LoadFromDict(_key, dict);
        }
    }
}

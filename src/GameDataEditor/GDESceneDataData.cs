/*
 * Holds one scene record and keeps it in step with GDEDataManager's saved values. Loading sets the
 * record key and fills every field, first from the game data dictionary and then from any saved
 * value, so saved values win. After that, each property setter writes a changed value straight
 * back under the record key + "_" + field name; record "scene1" and light, for example, give
 * "scene1_light". The saved store is read again only on the next load. A record should be loaded
 * before its setters are used, since the key is what ties saves to it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GameDataEditor
{
    /// <summary>
    /// One scene skin: item skin index, light intensity, the texture paths of its road, cliffs, ground
    /// and dust, its view image and the info text shown when choosing it.
    /// </summary>
    [System.Serializable]
    public class GDESceneDataData : IGDEData
    {
        /// <summary>
        /// Serialized backing fields. Writing them directly skips the save that the properties
        /// perform, so runtime changes should go through the properties.
        /// </summary>
        [SerializeField]
        private int					_itemSkin;
        [SerializeField]
        private float					_light;
        [SerializeField]
        private string					_roadTexture;
        [SerializeField]
        private string					_cliffTexture;
        [SerializeField]
        private string					_twoTexture;
        [SerializeField]
        private string					_groundTexture;
        [SerializeField]
        private string					_bottomTexture;
        [SerializeField]
        private string					_dustTexture;
        [SerializeField]
        private string					_viewImage;
        [SerializeField]
        private string					_info;

        public GDESceneDataData()
        {
            _key = string.Empty;
        }

        /// <summary>
        /// Field names, used both as entry names in the data dictionary and as the suffix of each
        /// saved key.
        /// </summary>
        private static string itemSkinKey = "itemSkin";
        private static string lightKey = "light";
        private static string roadTextureKey = "roadTexture";
        private static string cliffTextureKey = "cliffTexture";
        private static string twoTextureKey = "twoTexture";
        private static string groundTextureKey = "groundTexture";
        private static string bottomTextureKey = "bottomTexture";
        private static string dustTextureKey = "dustTexture";
        private static string viewImageKey = "viewImage";
        private static string infoKey = "info";

        public int itemSkin
        {
            get
            {
                return _itemSkin;
            }
                        
            set
            {
                // Only a changed value is saved, so setting the same skin twice writes once.
                if (_itemSkin != value)
                {
                    _itemSkin = value;
                    						GDEDataManager.SetInt(_key + "_" + itemSkinKey, _itemSkin);
                }
            }
        }
        public float light
        {
            get
            {
                return _light;
            }
                        
            set
            {
                // Floats compare exactly, so 0.5 then 0.5000001 counts as a change and is saved.
                // NaN never equals itself, so setting NaN saves on every call.
                if (_light != value)
                {
                    _light = value;
                    						GDEDataManager.SetFloat(_key + "_" + lightKey, _light);
                }
            }
        }
        public string roadTexture
        {
            get
            {
                return _roadTexture;
            }
                        
            set
            {
                // String != compares content, so assigning an equal string built elsewhere saves
                // nothing.
                if (_roadTexture != value)
                {
                    _roadTexture = value;
                    						GDEDataManager.SetString(_key + "_" + roadTextureKey, _roadTexture);
                }
            }
        }
        public string cliffTexture
        {
            get
            {
                return _cliffTexture;
            }
                        
            set
            {
                if (_cliffTexture != value)
                {
                    _cliffTexture = value;
                    						GDEDataManager.SetString(_key + "_" + cliffTextureKey, _cliffTexture);
                }
            }
        }
        public string twoTexture
        {
            get
            {
                return _twoTexture;
            }
                        
            set
            {
                if (_twoTexture != value)
                {
                    _twoTexture = value;
                    						GDEDataManager.SetString(_key + "_" + twoTextureKey, _twoTexture);
                }
            }
        }
        public string groundTexture
        {
            get
            {
                return _groundTexture;
            }
                        
            set
            {
                if (_groundTexture != value)
                {
                    _groundTexture = value;
                    						GDEDataManager.SetString(_key + "_" + groundTextureKey, _groundTexture);
                }
            }
        }
        public string bottomTexture
        {
            get
            {
                return _bottomTexture;
            }
                        
            set
            {
                if (_bottomTexture != value)
                {
                    _bottomTexture = value;
                    						GDEDataManager.SetString(_key + "_" + bottomTextureKey, _bottomTexture);
                }
            }
        }
        public string dustTexture
        {
            get
            {
                return _dustTexture;
            }
                        
            set
            {
                if (_dustTexture != value)
                {
                    _dustTexture = value;
                    						GDEDataManager.SetString(_key + "_" + dustTextureKey, _dustTexture);
                }
            }
        }
        public string viewImage
        {
            get
            {
                return _viewImage;
            }
                        
            set
            {
                if (_viewImage != value)
                {
                    _viewImage = value;
                    						GDEDataManager.SetString(_key + "_" + viewImageKey, _viewImage);
                }
            }
        }
        public string info
        {
            get
            {
                return _info;
            }
                        
            set
            {
                if (_info != value)
                {
                    _info = value;
                    						GDEDataManager.SetString(_key + "_" + infoKey, _info);
                }
            }
        }

        /// <summary>
        /// The key is set before anything else because both the early return and the final step
        /// read saved values under it.
        /// </summary>
        public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
        {
            _key = dataKey;

            // Without a dictionary only saved values are read, and each field with no saved entry
            // keeps whatever it held before the call.
            if (dict == null)
            {
                LoadFromSavedData(dataKey);
                return;
            }

            // Each entry is looked up by its field name; the values read here are only defaults
            // that the saved store may then replace.
            dict.TryGetInt(itemSkinKey, out _itemSkin);
            dict.TryGetFloat(lightKey, out _light);
            dict.TryGetString(roadTextureKey, out _roadTexture);
            dict.TryGetString(cliffTextureKey, out _cliffTexture);
            dict.TryGetString(twoTextureKey, out _twoTexture);
            dict.TryGetString(groundTextureKey, out _groundTexture);
            dict.TryGetString(bottomTextureKey, out _bottomTexture);
            dict.TryGetString(dustTextureKey, out _dustTexture);
            dict.TryGetString(viewImageKey, out _viewImage);
            dict.TryGetString(infoKey, out _info);

            // replace loaded value with saved value
            LoadFromSavedData(dataKey);
        }

        /// <summary>
        /// Each getter gets the current field as its default, so a field with no saved entry keeps
        /// the value from the dictionary or from earlier. For example, light 0.8 from the
        /// dictionary and a saved 0.3 ends as 0.3.
        /// </summary>
        public override void LoadFromSavedData(string dataKey)
        {
            _key = dataKey;

            _itemSkin = GDEDataManager.GetInt(_key + "_" + itemSkinKey, _itemSkin);
            _light = GDEDataManager.GetFloat(_key + "_" + lightKey, _light);
            _roadTexture = GDEDataManager.GetString(_key + "_" + roadTextureKey, _roadTexture);
            _cliffTexture = GDEDataManager.GetString(_key + "_" + cliffTextureKey, _cliffTexture);
            _twoTexture = GDEDataManager.GetString(_key + "_" + twoTextureKey, _twoTexture);
            _groundTexture = GDEDataManager.GetString(_key + "_" + groundTextureKey, _groundTexture);
            _bottomTexture = GDEDataManager.GetString(_key + "_" + bottomTextureKey, _bottomTexture);
            _dustTexture = GDEDataManager.GetString(_key + "_" + dustTextureKey, _dustTexture);
            _viewImage = GDEDataManager.GetString(_key + "_" + viewImageKey, _viewImage);
            _info = GDEDataManager.GetString(_key + "_" + infoKey, _info);
        }
    }
}

/*
 * Holds one car's record for Game Data Editor and writes each change straight to saved data. Every
 * value has a private serialized field, a static name and a property. The name is the dictionary
 * key when loading and, joined to the record key, the saved-data key. LoadFromDict fills the
 * fields from the dictionary and then lets saved values replace them, while LoadFromSavedData
 * reads only saved values. Setters store a value only when it differs from the current one.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GameDataEditor
{
    /// <summary>
    /// One car: owned flag, price, upgrade level and cost, driving stats, product keys, the chosen paint
    /// and wheel (saved as their item keys) and its paint, wheel and board items (shared item records).
    /// </summary>
    [System.Serializable]
    public class GDECarData : IGDEData
    {
        /// <summary>
        /// Backing fields for the properties below. SerializeField lets Unity serialize them
        /// although they are private, and in this class only the loads and the setters write them.
        /// </summary>
        [SerializeField]
        private bool					_isunlcok;
        [SerializeField]
        private int					_money;
        /// <summary>
        /// _nowLevel and _upDateMoney are plain ints with no range checks here.
        /// </summary>
        [SerializeField]
        private int					_nowLevel;
        [SerializeField]
        private int					_upDateMoney;
        [SerializeField]
        private float					_speed;
        [SerializeField]
        private float					_speedAdd;
        [SerializeField]
        private float					_handl;
        [SerializeField]
        private float					_handlAdd;
        [SerializeField]
        private float					_SteerAngle;
        [SerializeField]
        private float					_highSpeed;
        [SerializeField]
        private float					_EngineTorque;
        [SerializeField]
        private float					_fullStateSpeed;
        [SerializeField]
        private float					_dustMinSpeed;
        [SerializeField]
        private float					_dustMaxSpeed;
        [SerializeField]
        private float					_sayYahooTargetSpeed;
        [SerializeField]
        private string					_toshow;
        [SerializeField]
        private string					_buyItNowKey;
        /// <summary>
        /// The price is kept as a string, so it is stored as given and never parsed here.
        /// </summary>
        [SerializeField]
        private string					_buyItNowPrice;
        [SerializeField]
        private string					_fullUpdatekey;
        /// <summary>
        /// Single item records; their setters store them through SetCustom.
        /// </summary>
        [SerializeField]
        private GDEItemData					_nowpaint;
        [SerializeField]
        private GDEItemData					_nowwheel;
        /// <summary>
        /// The getters return these list objects themselves, so callers share them with the record.
        /// </summary>
        [SerializeField]
        private List<GDEItemData>					_paint_list;
        [SerializeField]
        private List<GDEItemData>					_wheel_list;
        [SerializeField]
        private List<GDEItemData>					_borad_list;

        /// <summary>
        /// _key stays empty until a load sets it to the record's key, and every saved name is built
        /// from it.
        /// </summary>
        public GDECarData()
        {
            _key = string.Empty;
        }

        /// <summary>
        /// Names shared by the dictionary and saved data; renaming one leaves values saved under
        /// the old name unread.
        /// </summary>
        private static string isunlcokKey = "isunlcok";
        private static string moneyKey = "money";
        private static string nowLevelKey = "nowLevel";
        private static string upDateMoneyKey = "upDateMoney";
        private static string speedKey = "speed";
        private static string speedAddKey = "speedAdd";
        private static string handlKey = "handl";
        private static string handlAddKey = "handlAdd";
        private static string SteerAngleKey = "SteerAngle";
        private static string highSpeedKey = "highSpeed";
        private static string EngineTorqueKey = "EngineTorque";
        private static string fullStateSpeedKey = "fullStateSpeed";
        private static string dustMinSpeedKey = "dustMinSpeed";
        private static string dustMaxSpeedKey = "dustMaxSpeed";
        private static string sayYahooTargetSpeedKey = "sayYahooTargetSpeed";
        private static string toshowKey = "toshow";
        private static string buyItNowKeyKey = "buyItNowKey";
        private static string buyItNowPriceKey = "buyItNowPrice";
        private static string fullUpdatekeyKey = "fullUpdatekey";
        /// <summary>
        /// nowpaint and nowwheel hold single items; the three names after them hold lists.
        /// </summary>
        private static string nowpaintKey = "nowpaint";
        private static string nowwheelKey = "nowwheel";
        private static string paint_listKey = "paint_list";
        private static string wheel_listKey = "wheel_list";
        private static string borad_listKey = "borad_list";

        public bool isunlcok
        {
            get
            {
                return _isunlcok;
            }
                        
            set
            {
                // The change test skips writing an equal value, so setting true twice saves once.
                if (_isunlcok != value)
                {
                    _isunlcok = value;
                    						// Saves under the record key, an underscore and the
                    						// field name, e.g. CarA_isunlcok for a record keyed
                    						// CarA.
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
                    						// Same pattern with SetInt, so a record keyed CarA
                    						// stores its price as CarA_money.
                    						GDEDataManager.SetInt(_key + "_" + moneyKey, _money);
                }
            }
        }
        public int nowLevel
        {
            get
            {
                return _nowLevel;
            }
                        
            set
            {
                if (_nowLevel != value)
                {
                    _nowLevel = value;
                    						// Saved as an int under the record key plus _nowLevel.
                    						GDEDataManager.SetInt(_key + "_" + nowLevelKey, _nowLevel);
                }
            }
        }
        public int upDateMoney
        {
            get
            {
                return _upDateMoney;
            }
                        
            set
            {
                if (_upDateMoney != value)
                {
                    _upDateMoney = value;
                    						// Each changed assignment makes one save call, so
                    						// raising this in a loop saves on every step.
                    						GDEDataManager.SetInt(_key + "_" + upDateMoneyKey, _upDateMoney);
                }
            }
        }
        /// <summary>
        /// The getters have no side effects; only setters write saved data.
        /// </summary>
        public float speed
        {
            get
            {
                return _speed;
            }
                        
            set
            {
                // Floats compare exactly, so even 5 changing to 5.0001 is saved.
                if (_speed != value)
                {
                    _speed = value;
                    						GDEDataManager.SetFloat(_key + "_" + speedKey, _speed);
                }
            }
        }
        public float speedAdd
        {
            get
            {
                return _speedAdd;
            }
                        
            set
            {
                if (_speedAdd != value)
                {
                    _speedAdd = value;
                    						// The property stores the float as given and does no
                    						// rounding.
                    						GDEDataManager.SetFloat(_key + "_" + speedAddKey, _speedAdd);
                }
            }
        }
        public float handl
        {
            get
            {
                return _handl;
            }
                        
            set
            {
                if (_handl != value)
                {
                    _handl = value;
                    						GDEDataManager.SetFloat(_key + "_" + handlKey, _handl);
                }
            }
        }
        public float handlAdd
        {
            get
            {
                return _handlAdd;
            }
                        
            set
            {
                if (_handlAdd != value)
                {
                    _handlAdd = value;
                    						GDEDataManager.SetFloat(_key + "_" + handlAddKey, _handlAdd);
                }
            }
        }
        public float SteerAngle
        {
            get
            {
                return _SteerAngle;
            }
                        
            set
            {
                if (_SteerAngle != value)
                {
                    _SteerAngle = value;
                    						// Each float stat has its own saved name, so one car's
                    						// stats can change independently.
                    						GDEDataManager.SetFloat(_key + "_" + SteerAngleKey, _SteerAngle);
                }
            }
        }
        /// <summary>
        /// highSpeed, EngineTorque and the later floats repeat speed's pattern under their own
        /// names.
        /// </summary>
        public float highSpeed
        {
            get
            {
                return _highSpeed;
            }
                        
            set
            {
                if (_highSpeed != value)
                {
                    _highSpeed = value;
                    						GDEDataManager.SetFloat(_key + "_" + highSpeedKey, _highSpeed);
                }
            }
        }
        public float EngineTorque
        {
            get
            {
                return _EngineTorque;
            }
                        
            set
            {
                if (_EngineTorque != value)
                {
                    _EngineTorque = value;
                    						GDEDataManager.SetFloat(_key + "_" + EngineTorqueKey, _EngineTorque);
                }
            }
        }
        public float fullStateSpeed
        {
            get
            {
                return _fullStateSpeed;
            }
                        
            set
            {
                if (_fullStateSpeed != value)
                {
                    _fullStateSpeed = value;
                    						GDEDataManager.SetFloat(_key + "_" + fullStateSpeedKey, _fullStateSpeed);
                }
            }
        }
        public float dustMinSpeed
        {
            get
            {
                return _dustMinSpeed;
            }
                        
            set
            {
                if (_dustMinSpeed != value)
                {
                    _dustMinSpeed = value;
                    						// dustMinSpeed and dustMaxSpeed are set one at a time,
                    						// and nothing here keeps the minimum below the
                    						// maximum.
                    						GDEDataManager.SetFloat(_key + "_" + dustMinSpeedKey, _dustMinSpeed);
                }
            }
        }
        public float dustMaxSpeed
        {
            get
            {
                return _dustMaxSpeed;
            }
                        
            set
            {
                if (_dustMaxSpeed != value)
                {
                    _dustMaxSpeed = value;
                    						GDEDataManager.SetFloat(_key + "_" + dustMaxSpeedKey, _dustMaxSpeed);
                }
            }
        }
        public float sayYahooTargetSpeed
        {
            get
            {
                return _sayYahooTargetSpeed;
            }
                        
            set
            {
                if (_sayYahooTargetSpeed != value)
                {
                    _sayYahooTargetSpeed = value;
                    						GDEDataManager.SetFloat(_key + "_" + sayYahooTargetSpeedKey, _sayYahooTargetSpeed);
                }
            }
        }
        public string toshow
        {
            get
            {
                return _toshow;
            }
                        
            set
            {
                // Strings compare by value, so assigning an equal string built elsewhere does not
                // save.
                if (_toshow != value)
                {
                    _toshow = value;
                    						GDEDataManager.SetString(_key + "_" + toshowKey, _toshow);
                }
            }
        }
        public string buyItNowKey
        {
            get
            {
                return _buyItNowKey;
            }
                        
            set
            {
                if (_buyItNowKey != value)
                {
                    _buyItNowKey = value;
                    						// buyItNowKey and buyItNowPrice are set separately;
                    						// changing one leaves the other's saved value as it
                    						// was.
                    						GDEDataManager.SetString(_key + "_" + buyItNowKeyKey, _buyItNowKey);
                }
            }
        }
        public string buyItNowPrice
        {
            get
            {
                return _buyItNowPrice;
            }
                        
            set
            {
                if (_buyItNowPrice != value)
                {
                    _buyItNowPrice = value;
                    						// The price string is saved as given, with no number
                    						// parsing.
                    						GDEDataManager.SetString(_key + "_" + buyItNowPriceKey, _buyItNowPrice);
                }
            }
        }
        public string fullUpdatekey
        {
            get
            {
                return _fullUpdatekey;
            }
                        
            set
            {
                if (_fullUpdatekey != value)
                {
                    _fullUpdatekey = value;
                    						GDEDataManager.SetString(_key + "_" + fullUpdatekeyKey, _fullUpdatekey);
                }
            }
        }
        /// <summary>
        /// The getter returns the stored item object itself.
        /// </summary>
        public GDEItemData nowpaint
        {
            get
            {
                return _nowpaint;
            }
                        
            set
            {
                if (_nowpaint != value)
                {
                    _nowpaint = value;
                    						// Only the selection is saved here; later edits to the
                    						// item object itself go through no setter of this
                    						// class.
                    						GDEDataManager.SetCustom(_key + "_" + nowpaintKey, _nowpaint);
                }
            }
        }
        public GDEItemData nowwheel
        {
            get
            {
                return _nowwheel;
            }
                        
            set
            {
                if (_nowwheel != value)
                {
                    _nowwheel = value;
                    						// Same as nowpaint, for the wheel selection.
                    						GDEDataManager.SetCustom(_key + "_" + nowwheelKey, _nowwheel);
                }
            }
        }
        public List<GDEItemData> paint_list
        {
            get
            {
                return _paint_list;
            }
                        
            set
            {
                // List<T> defines no == operator, so this compares references. Adding items to or
                // removing items from the list the getter returned saves nothing; only assigning
                // another list does.
                if (_paint_list != value)
                {
                    _paint_list = value;
                    						// SetCustomList saves the whole list under the record
                    						// key plus _paint_list.
                    						GDEDataManager.SetCustomList(_key + "_" + paint_listKey, _paint_list);
                }
            }
        }
        public List<GDEItemData> wheel_list
        {
            get
            {
                return _wheel_list;
            }
                        
            set
            {
                if (_wheel_list != value)
                {
                    _wheel_list = value;
                    						// Same reference rule as paint_list.
                    						GDEDataManager.SetCustomList(_key + "_" + wheel_listKey, _wheel_list);
                }
            }
        }
        public List<GDEItemData> borad_list
        {
            get
            {
                return _borad_list;
            }
                        
            set
            {
                if (_borad_list != value)
                {
                    _borad_list = value;
                    						// borad_list follows the same reference rule, and its
                    						// name is used as spelled in the saved key.
                    						GDEDataManager.SetCustomList(_key + "_" + borad_listKey, _borad_list);
                }
            }
        }

        /// <summary>
        /// Called with the record's key and its dictionary entry; the result is the dictionary
        /// values overlaid by any saved ones.
        /// </summary>
        public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
        {
            // Set first, since both branches below build saved names from it.
            _key = dataKey;

            if (dict == null)
            {
                // Without a dictionary, the fields keep their current values as the fallbacks for
                // the saved reads.
                LoadFromSavedData(dataKey);
                return;
            }

            // Each field is read under its static name. These reads must come before
            // LoadFromSavedData so that saved progress replaces dictionary values and not the
            // other way round.
            dict.TryGetBool(isunlcokKey, out _isunlcok);
            dict.TryGetInt(moneyKey, out _money);
            dict.TryGetInt(nowLevelKey, out _nowLevel);
            dict.TryGetInt(upDateMoneyKey, out _upDateMoney);
            dict.TryGetFloat(speedKey, out _speed);
            dict.TryGetFloat(speedAddKey, out _speedAdd);
            dict.TryGetFloat(handlKey, out _handl);
            dict.TryGetFloat(handlAddKey, out _handlAdd);
            dict.TryGetFloat(SteerAngleKey, out _SteerAngle);
            dict.TryGetFloat(highSpeedKey, out _highSpeed);
            dict.TryGetFloat(EngineTorqueKey, out _EngineTorque);
            dict.TryGetFloat(fullStateSpeedKey, out _fullStateSpeed);
            dict.TryGetFloat(dustMinSpeedKey, out _dustMinSpeed);
            dict.TryGetFloat(dustMaxSpeedKey, out _dustMaxSpeed);
            dict.TryGetFloat(sayYahooTargetSpeedKey, out _sayYahooTargetSpeed);
            dict.TryGetString(toshowKey, out _toshow);
            dict.TryGetString(buyItNowKeyKey, out _buyItNowKey);
            dict.TryGetString(buyItNowPriceKey, out _buyItNowPrice);
            dict.TryGetString(fullUpdatekeyKey, out _fullUpdatekey);
            dict.TryGetCustom(nowpaintKey, out _nowpaint);
            dict.TryGetCustom(nowwheelKey, out _nowwheel);
            dict.TryGetCustomList(paint_listKey, out _paint_list);
            dict.TryGetCustomList(wheel_listKey, out _wheel_list);
            dict.TryGetCustomList(borad_listKey, out _borad_list);

            // replace loaded value with saved value
            LoadFromSavedData(dataKey);
        }

        /// <summary>
        /// Reads every field from saved data under the record key, an underscore and the field
        /// name, passing the field's current value as the default. With money 500 from the
        /// dictionary and CarA_money saved as 300, the result is 300; with nothing saved it stays
        /// 500.
        /// </summary>
        public override void LoadFromSavedData(string dataKey)
        {
            // Set again because this method can also be called on its own.
            _key = dataKey;

            // On a direct call, the fallbacks are whatever the fields already hold, such as the
            // values from a previous load.
            _isunlcok = GDEDataManager.GetBool(_key + "_" + isunlcokKey, _isunlcok);
            _money = GDEDataManager.GetInt(_key + "_" + moneyKey, _money);
            _nowLevel = GDEDataManager.GetInt(_key + "_" + nowLevelKey, _nowLevel);
            _upDateMoney = GDEDataManager.GetInt(_key + "_" + upDateMoneyKey, _upDateMoney);
            _speed = GDEDataManager.GetFloat(_key + "_" + speedKey, _speed);
            _speedAdd = GDEDataManager.GetFloat(_key + "_" + speedAddKey, _speedAdd);
            _handl = GDEDataManager.GetFloat(_key + "_" + handlKey, _handl);
            _handlAdd = GDEDataManager.GetFloat(_key + "_" + handlAddKey, _handlAdd);
            _SteerAngle = GDEDataManager.GetFloat(_key + "_" + SteerAngleKey, _SteerAngle);
            _highSpeed = GDEDataManager.GetFloat(_key + "_" + highSpeedKey, _highSpeed);
            _EngineTorque = GDEDataManager.GetFloat(_key + "_" + EngineTorqueKey, _EngineTorque);
            _fullStateSpeed = GDEDataManager.GetFloat(_key + "_" + fullStateSpeedKey, _fullStateSpeed);
            _dustMinSpeed = GDEDataManager.GetFloat(_key + "_" + dustMinSpeedKey, _dustMinSpeed);
            _dustMaxSpeed = GDEDataManager.GetFloat(_key + "_" + dustMaxSpeedKey, _dustMaxSpeed);
            _sayYahooTargetSpeed = GDEDataManager.GetFloat(_key + "_" + sayYahooTargetSpeedKey, _sayYahooTargetSpeed);
            _toshow = GDEDataManager.GetString(_key + "_" + toshowKey, _toshow);
            _buyItNowKey = GDEDataManager.GetString(_key + "_" + buyItNowKeyKey, _buyItNowKey);
            _buyItNowPrice = GDEDataManager.GetString(_key + "_" + buyItNowPriceKey, _buyItNowPrice);
            _fullUpdatekey = GDEDataManager.GetString(_key + "_" + fullUpdatekeyKey, _fullUpdatekey);
            // Item selections come back through GetCustom, also with the current item as the
            // default.
            _nowpaint = GDEDataManager.GetCustom(_key + "_" + nowpaintKey, _nowpaint);
            _nowwheel = GDEDataManager.GetCustom(_key + "_" + nowwheelKey, _nowwheel);
            // Lists are read as a whole, with the current list as the default.
            _paint_list = GDEDataManager.GetCustomList(_key + "_" + paint_listKey, _paint_list);
            _wheel_list = GDEDataManager.GetCustomList(_key + "_" + wheel_listKey, _wheel_list);
            _borad_list = GDEDataManager.GetCustomList(_key + "_" + borad_listKey, _borad_list);
        }
    }
}

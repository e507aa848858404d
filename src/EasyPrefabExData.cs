using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One saved field: its name, the full name of its runtime type, and its value as text.
/// </summary>
[System.Serializable]
public class EasyPrefabsStringData
{
	
	public string Name;
	public string type;
	public string value;
	
}

//This class  used for custom how to save a prefab and funtion define side by side
public class EasyPrefabExData : MonoBehaviour
{

	[HideInInspector]
	public List<EasyPrefabsStringData> dataList = new List<EasyPrefabsStringData> ();

	virtual public void GetExData ()
	{

		// Subclasses call this first so each save starts from an empty list.
		dataList.Clear ();

	}

	virtual public void SetExData (List<EasyPrefabsStringData> list)
	{

		for (int i = 0; i < list.Count; i++) {

			// Only bool, float, int and string are restored. Each Name must be a public field on
			// the runtime type, or GetField returns null.
			if (list [i].type == "System.Boolean") {

				GetType ().GetField (list [i].Name).SetValue (this, bool.Parse (list [i].value));

			}
			if (list [i].type == "System.Single") {

				GetType ().GetField (list [i].Name).SetValue (this, float.Parse (list [i].value, System.Globalization.CultureInfo.InvariantCulture));

			}

			if (list [i].type == "System.Int32") {

				GetType ().GetField (list [i].Name).SetValue (this, int.Parse (list [i].value));

			}

			if (list [i].type == "System.String") {

				GetType ().GetField (list [i].Name).SetValue (this, list [i].value);

			}

		}
	}

	public void  RegisterValue<T>(T addValue,string variable) {

		EasyPrefabsStringData data = new EasyPrefabsStringData();
		data.Name = variable;
		// The runtime type of addValue is used, so a null value throws here. Numbers are written
		// the same way in every locale.
		data.type = addValue.GetType ().FullName;
		data.value =	System.Convert.ToString (addValue, System.Globalization.CultureInfo.InvariantCulture);
 
		dataList.Add (data);
	
	}

}

/*
 * Adds nothing to SelectorCondition, so its CullResult leaves results unchanged.
 */
using UnityEngine;
using ExtensityMethodLibrary;


public class  SelectorEditorFlagCondition : SelectorCondition{

}

using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using ExtensityMethodLibrary;


/// <summary>
/// Filters a GameObjectSelector's Image results by sprite. It first removes images whose sprite is
/// in exceptSprites, then, when expectSprites is not empty, keeps only images whose sprite is in
/// that list.
/// </summary>
public class  SelectorImageCondition : SelectorCondition{

	public List<Sprite> exceptSprites = new List<Sprite> ();
	public List<Sprite> expectSprites = new List<Sprite> ();

	public override  void Reset () {
		base.Reset ();
		targetSelector.targetTypeName = "Image";
	}

	[ContextMenu("Cull Result")]
	public override void CullResult () {

		if (targetSelector == null) {
			return;
		}

		// Results are cast to Image below, so they are expected to come from an Image search, as
		// Reset sets up.
		ExtensityMethod.ClearNullItem<Component> (ref targetSelector.results);

		for (int i = 0; i < exceptSprites.Count; i++) {
		
			CullObjectByExceptSprite (exceptSprites [i]);
		
		}

		// An empty expect list means no restriction. With except [S1] and expect [S2, S3], images
		// with S1 are removed, then only those with S2 or S3 are kept.
		if (expectSprites.Count > 0) {
		
			CullObjectByExpectSprite (expectSprites);
		
		}
	
	}

	private void CullObjectByExceptSprite (Sprite exceptSprite)
	{
		for (int i = 0; i < targetSelector.results.Count; i++) {

			Image currentTargetImage = targetSelector.results [i] as Image;
			if (currentTargetImage.sprite == exceptSprite) {
				targetSelector.results.RemoveAt (i);
				// Stepping back keeps the entry that moved into index i from being skipped.
				i--;
			}


		}
	}

	private void CullObjectByExpectSprite (List<Sprite> expectSpriteList)
	{
		
		for (int i = 0; i < targetSelector.results.Count; i++) {

			
			
			Image currentTargetImage = targetSelector.results [i] as Image;

			
			bool noMatch = false;
			
			
			for (int j = 0; j < expectSpriteList.Count; j++) {

				// A match keeps the entry; noMatch stays true only when no listed sprite
				// matched.
				if (currentTargetImage.sprite == expectSpriteList [j]) {
					
					noMatch = false;
					break;
					

				} else {
					
					noMatch = true;
				}
			}

			if (noMatch) {

				targetSelector.results.RemoveAt (i);
				i--;
			
			}

		}
	
	}

}

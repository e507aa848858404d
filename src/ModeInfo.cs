/*
 * Keeps free-mode save state in PlayerPrefs behind a lazily created singleton that survives scene
 * loads. The string fields are the PlayerPrefs keys, so the saved car position and angle are
 * stored as six separate floats. On the first Start ever, guarded by the "FristTime_Set" key, the
 * three free-mode flags are seeded to 0. Unlocking is sticky: once the star total reaches the
 * threshold the flag is stored, and later checks return true even if the total drops.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class ModeInfo : MonoBehaviour
{
	private static ModeInfo sington;
	public string IsFreeMode = "IsFreeMode";		//当前存档是否属于自由模式
	public string FreeModeIsUnLock = "FreeModeIsUnLock";	//自有模式是否已经解锁
	public string HaveEnteredFreeMode="HaveEnteredFreeMode";	//是否已经进入过自有模式内部
	public string carPosition_X = "carPosition_X";		//自有模式存档点
	public string carPosition_Y = "carPosition_Y";
	public string carPosition_Z = "carPosition_Z";
	public string carAngle_X = "carAngle_X";
	public string carAngle_Y = "carAngle_Y";
	public string carAngle_Z = "carAngle_Z";
	
	/// <summary>
	/// Later calls return the same component; a new one is built only when the field is null, which
	/// includes after its object was destroyed.
	/// </summary>
	public static ModeInfo GetSington(){
		if(sington==null){
			GameObject o=new GameObject();
			o.name="ModeInfoSington";
			DontDestroyOnLoad(o);
			sington=o.AddComponent<ModeInfo>();
		}
		return sington;
	}
	
	public static float CurrentOilInputValue(){
		return CrossPlatformInputManager.GetAxis("Vertical");
	}		
	
	
	public void StoreCarPosition(Vector3 position,Vector3 angle){
		
		PlayerPrefs.SetFloat(carPosition_X, position.x);
		PlayerPrefs.SetFloat(carPosition_Y, position.y);
		PlayerPrefs.SetFloat(carPosition_Z, position.z);
		
		PlayerPrefs.SetFloat(carAngle_X, angle.x);
		PlayerPrefs.SetFloat(carAngle_Y, angle.y);
		PlayerPrefs.SetFloat(carAngle_Z, angle.z);
	}
	
	/// <summary>
	/// Keys never written read back as 0, so with no save this returns Vector3.zero, and
	/// oldCarAngle likewise.
	/// </summary>
	public Vector3 oldCarPosition(){
		Vector3 position = new Vector3 (PlayerPrefs.GetFloat (carPosition_X),
		                                PlayerPrefs.GetFloat (carPosition_Y),
		                                PlayerPrefs.GetFloat (carPosition_Z));
		
		return position;
	}
	
	public Vector3 oldCarAngle(){
		Vector3 angle = new Vector3 (PlayerPrefs.GetFloat (carAngle_X),
		                             PlayerPrefs.GetFloat (carAngle_Y),
		                             PlayerPrefs.GetFloat (carAngle_Z));
		
		return angle;
	}
	
	void Start(){
		GameStartSet ();
	}
	
	//游戏开始时的判断函数
	public void GameStartSet(){

		//自由模式一开始就是关闭的
		//解锁模式一开始是处于关闭的
		//自由模式一开始是处于没有进入的状态
		if (PlayerPrefs.GetInt ("FristTime_Set") == 0) {
			PlayerPrefs.SetInt (IsFreeMode, 0);
			PlayerPrefs.SetInt (FreeModeIsUnLock, 0);
			PlayerPrefs.SetInt (HaveEnteredFreeMode, 0);
			PlayerPrefs.SetInt ("FristTime_Set", 1);
		}
	}
	
	//存档是否属于自由模式
	public bool IsInFreeMode(){
		if(PlayerPrefs.GetInt(IsFreeMode)==1)	return true;
		else	return false;
	}
	
	//检查自有模式是否已经解锁
	public bool UnlockFreeMode(){
		
		if(NowStarNumber()>=Main.Sington().GetUserData().unlockStarsNumber){
			
			PlayerPrefs.SetInt(FreeModeIsUnLock,1);
			return true;
		}
		else {
			if(PlayerPrefs.GetInt(FreeModeIsUnLock)==1){
				
				return true;
			}
			else return false;
		}
	}
	
	//该玩家在游戏中能获得多少颗星星
	public int NowStarNumber(){
		int starNumber=0;
		// Sums nowStars over level indices 0 through 64, a fixed 65 levels.
		for(int i = 0; i< 65; i++){
			starNumber+=Main.Sington().GetNowLevelData(i).nowStars;
		}
		return starNumber;
	}
	
}

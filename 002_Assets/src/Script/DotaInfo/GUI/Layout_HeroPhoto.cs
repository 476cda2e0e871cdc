using UnityEngine;



/// <summary>
/// Hero portrait widgets: frame, level, star phalanx, photo, a canClick flag, grade, mercenary and
/// boss sprites, an HP progress player and dead markers.
/// </summary>
public class Layout_HeroPhoto : MonoBehaviour
{
	public UISprite imgFrame;
	public UILabel txtLevel;
	public Phalanx phxStar;
	
	public UISprite imgPhoto;
	public bool canClick;
	
	public UILabel txtGrade;
	public UISprite imgMercenary;
	
	public UISprite imgBoss;
	public ProgressAnimationPlayer hpProgress;
	
		public UILabel txtDead;
	public UISprite imgDead;
	
}

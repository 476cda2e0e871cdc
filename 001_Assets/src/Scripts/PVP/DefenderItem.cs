/*
 * Shows one defending hero. It sets a frame whose sprite name ends in the hero's grade colour
 * padded to two digits, the hero icon, and a star row centred on its Awake position.
 */
using UnityEngine;

public class DefenderItem : MonoBehaviour {

	UISprite _imgFrame;
	UISprite _imgIcon;
	Phalanx _stars;

	Vector3 _originalPos;

	void Awake ()
	{
		_imgFrame = UIUtil.GetChildByName<UISprite>(gameObject, "imgFrame");
		_imgIcon = UIUtil.GetChildByName<UISprite>(gameObject, "imgIcon");
		_stars =  UIUtil.GetChildByName<Phalanx>(gameObject, "stars");
		_originalPos = _stars.transform.localPosition;
	}

	public void UpdateInfo(HeroData data)
	{
		_imgFrame.spriteName = "bk_yingxiong_" + HeroManager.instance.GetHeroGradeColor(data.dynamicData.grade).ToString().PadLeft(2,'0');
		_imgIcon.spriteName = data.icon;
		_stars.Reset(1 , data.dynamicData.star, data.dynamicData.star);
		Vector3 vec = _originalPos;
		// With 3 stars and spacing 20, the row moves 30 to the left.
		vec.x -= _stars.spacing*data.dynamicData.star/2f;
		_stars.transform.localPosition = vec;
	}
}

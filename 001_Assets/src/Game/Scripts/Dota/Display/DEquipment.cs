/*
 * Wraps an equipment display whose visual may be a tk2d sprite, a Spine skeleton, or both, each
 * found once among its children in Awake. The colour, alpha, flip and reparenting calls then act
 * on whichever visual exists, so the null checks let one script serve either kind.
 */
using UnityEngine;

public class DEquipment : MonoBehaviour
{
	#region Fiels
	private SkeletonAnimation _aniEquipment;
	
	private tk2dSprite _imgEquipment = null;
	
	private Renderer _cacheRenderer = null;
	#endregion
	
	#region Properties
	public SkeletonAnimation	aniEquipment
	{
		get
		{
			return _aniEquipment;
		}
	}
	#endregion
	
	private void Awake()
	{
		_cacheRenderer = GetComponentInChildren<Renderer>();
		_imgEquipment = GetComponentInChildren<tk2dSprite>();
		_aniEquipment = GetComponentInChildren<SkeletonAnimation>();
	}
	
	#region Method
	
	/// <summary>
	/// Mirrors the object by negating local X scale, so two calls restore the original facing.
	/// </summary>
	public void FlipX()
	{
		var scale = transform.localScale;
		scale.x *= -1;
		transform.localScale = scale;
	}
	
	public void SetColor(Color color)
	{
		if (_imgEquipment != null)
		{
			_imgEquipment.color = color;
		}
		
		if (_aniEquipment != null)
		{
			_aniEquipment.skeleton.R = color.r;
			_aniEquipment.skeleton.G = color.g;
			_aniEquipment.skeleton.B = color.b;
			_aniEquipment.skeleton.A = color.a;
		}
	}
	
	/// <summary>
	/// Changes only opacity, because the sprite's current RGB is copied before the alpha is
	/// replaced.
	/// </summary>
	public void SetAlpha(float alpha)
	{
		if (_imgEquipment != null)
		{
			Color color = _imgEquipment.color;
			color.a = alpha;
			_imgEquipment.color = color;
		}
		
		if (_aniEquipment != null)
		{
			_aniEquipment.skeleton.A = alpha;
		}
	}
	
	public void SetParent(Transform parent)
	{
		transform.parent = parent;
		transform.localPosition = Vector3.zero;
		transform.localRotation = Quaternion.identity;
		transform.localScale = Vector3.one;
	}
	#endregion
}

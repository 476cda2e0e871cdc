/// <summary>
/// Adds a SuperHero component to the match object, passing the transformation time, delay,
/// animation, model, effect and effect offset read from the layout.
/// </summary>
public class SuperHeroWatch : SpawnPassiveAbility {

	/// <summary>
	///  偏移值
	/// </summary>
	public float offeset{get{ return layout.GetInt("offeset") * 0.01f; } }

	/// <summary>
	/// Position used for the effect named by fx.
	/// </summary>
	public EffectPos effectPos{get{ return (EffectPos)layout.GetEnum("effectPos"); } }
	/// <summary>
	///  光环特效
	/// </summary>
	public string fx { get{ return layout.GetString("fx"); } }

	/// <summary>
	///  延迟变身的时间
	/// </summary>
	public float delayTime{ get { return layout.GetInt("delayTime") * 0.01f; } }

	/// <summary>
	///  变换的时间
	/// </summary>
	public float heroTime{ get { return layout.GetInt("heroTime") * 0.01f; } }

	/// <summary>
	///  变换的动作
	/// </summary>
	public HeroAnimation mHeroAnimation{ get { return (HeroAnimation)layout.GetEnum("mHeroAnimation"); } }

	/// <summary>
	///  变身的模型 
	/// </summary>
	public SuperModle heroModle { get { return (SuperModle)layout.GetEnum("heroModle"); } }

	/// <summary>
	/// Times and the offset are converted from hundredths, so delayTime 150 becomes 1.5 seconds and
	/// offeset 20 becomes 0.2.
	/// </summary>
	protected override void _Spawned() {
		SuperHero super = matchObject.AddComponent<SuperHero>();
		super.HeroTime = heroTime;
		super.delayTime = delayTime;
		super.SuperAnimation = mHeroAnimation;
		super.SuperModle = heroModle;
		super.effectPos = effectPos;
		super.Fx = fx;
		super.offset = offeset;
	}
}

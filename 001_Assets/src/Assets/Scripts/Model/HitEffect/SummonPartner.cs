/*
 * Hit effect that creates summoned heroes for the attacker from layout settings. In live play it
 * finds or creates the attacker's SummonMaxAmount for the current skill position. It then builds
 * each summon with a derived id, grade and level, places it by fixed offsets or relative to a
 * target hero, and adds a Summoned effect tied to the attacker. It also records each summon's id,
 * template and position in the match. In replay it instead pops those recorded entries and
 * rebuilds the summons from them.
 */
using UnityEngine;

public class SummonPartner : PartialHitEffect
{

	public bool isNotTheSame { get { return layout.GetBool("isNotTheSame"); } }
	public int tplID { get { return layout.GetInt("tplID"); } }
	public int baseGrade { get { return layout.GetInt("baseGrade"); } }
	public int gradeUpByHeroLv { get { return layout.GetInt("gradeUpByHeroLv"); } }
	public int baseLevel { get { return layout.GetInt("baseLevel"); } }
	public int levelUpByHeroLv { get { return layout.GetInt("levelUpByHeroLv"); } }

	public bool isTargetMode { get { return layout.GetBool("isTargetMode"); } }

	public Vector3 offset1 { get { return layout.GetVector3("offset1"); } }
	public Vector3 offset2 { get { return layout.GetVector3("offset2"); } }
	public Vector3 offset3 { get { return layout.GetVector3("offset3"); } }
	public Vector3 offset4 { get { return layout.GetVector3("offset4"); } }

	/// <summary>
	/// Stored in hundredths: 500 gives 5.0.
	/// </summary>
	public float liftTime { get { return layout.GetFloat("liftTime") * 0.01f; } }
	public int amount { get { return layout.GetInt("amount"); } }
	public int maxAmount { get { return layout.GetInt("maxAmount"); } }
	public Color color { get { return layout.GetColor("color"); } }
	
	protected override void _Apply(Hero attacker, Hero target, int discount)
	{
		// If amount is greater than maxAmount, the whole summon is abandoned with a debug log and
		// nothing is created.
		if (amount > maxAmount)
		{
			Log.Debug("=== summon partner error ====>> amount must be less than maxAmount !!!");
			return;
		}

		if (mHero.dotaProxy.isReplay)
		{
			_SummonParnterByReplayData(attacker, target, discount); 
			return;
		}

		// There is one limiter per skill position, so different skills are capped separately.
		// maxCount is copied from the layout only when the limiter is first created.
		SummonMaxAmount summonMaxAmount = attacker.GetComponents<SummonMaxAmount>().Find(it => { return it.skillPos == mHeroAction.skillPos; });
		if (summonMaxAmount == null)
		{
			summonMaxAmount = attacker.matchObject.AddComponent<SummonMaxAmount>();
			summonMaxAmount.maxCount = maxAmount;
			summonMaxAmount.skillPos = mHeroAction.skillPos;
		}

		// Summon i takes entry i of this array, so offset1 belongs to the first summon.
		Vector3[] offsetes = new Vector3[]{ offset1, offset2, offset3, offset4 };

		for (int i = 0; i < amount; ++i)
		{
			Hero aimHero = target;
			// With hitTargetType MySelf, the placement anchor is the attacker instead of the hit
			// target; the anchor is used only in target mode.
			if (hitTargetType == HitTargetType.MySelf)
			{
				aimHero = attacker;
			}
			// summoned info
			int base_id = 10000;
			int index = 100;
			// The counter on the attacker's proxy is read and then advanced. If it held 2, the id
			// offset is 10000 + 100 * 2 = 10200.
			int id = base_id + index * attacker.dotaProxy.summonAmount++; 
			 
			// The offset takes the attacker id's sign: attacker id -5 with 10200 gives -5 + -10200
			// = -10205, which is then cast to short.
			if (attacker.dynamicData.id < 0)
			{
				id *= -1;
			}
			
			HeroDynamicData summondedHeroData = new HeroDynamicData();
			summondedHeroData.id = (short)(attacker.dynamicData.id + id);
			summondedHeroData.tplID = tplID;
			summondedHeroData.star = 1;
			// Grade and level grow linearly with the action's level index: baseLevel 10,
			// levelUpByHeroLv 2 and level index 3 give 16.
			summondedHeroData.grade = baseGrade + gradeUpByHeroLv * mHeroAction.levelIndex;
			summondedHeroData.level = baseLevel + levelUpByHeroLv * mHeroAction.levelIndex;
			summondedHeroData.other = new HeroDynamicData.OtherDotaData() { teamID = attacker.dynamicData.other.teamID };
			
			HeroData summondedHeroBaseData = HeroManager.instance.GetHeroDataClone(tplID);
			summondedHeroBaseData.dynamicData = summondedHeroData;
			
			
			MatchObject matchObject = new MatchObject(Pool.GetPrefab(tplID.ToString()));
			if (isTargetMode == false)
			{
				// Fixed placement uses the offset as is for an isRealMine attacker and mirrors x
				// otherwise, so (3, 0, 1) becomes (-3, 0, 1).
				matchObject.position = attacker.isRealMine ? offsetes[i] : new Vector3(-offsetes[i].x, offsetes[i].y, offsetes[i].z);
			}
			else
			{
				// Target mode keeps only the anchor's x, adds the offset, and mirrors the offset's
				// x in the same way when the anchor is not isRealMine.
				matchObject.position = aimHero.isRealMine ? (new Vector3(aimHero.position.x, 0, 0) + offsetes[i]) : (new Vector3(aimHero.position.x, 0, 0) + new Vector3(-offsetes[i].x, offsetes[i].y, offsetes[i].z));
			}
				
			// In live play the summon is parented under the team root that matches the attacker's
			// side.
			if (attacker.isRealMine)
			{
				MatchManager.instance.myTeamMO.AddChild(matchObject);
			}
			else
			{
				MatchManager.instance.oppTeamMO.AddChild(matchObject);
			}
			
			Hero summonedHero = HeroUtil.BulidHero(matchObject, summondedHeroBaseData, true);
			summonedHero.heroStage = mHero.heroStage;
			summonedHero.animationColor = color;
			summonedHero.isSummoned = true;
			summonedHero.baseData = summondedHeroBaseData;
			
			// SummonMaxAmount drops any tracked hero that lacks this Summoned component on its
			// next filter pass, so the component is added before registration.
			Summoned summoned = summonedHero.AddEffect<Summoned>();
			summoned.isNotTheSame = isNotTheSame;
			summoned.duration = liftTime;
			summoned.destroyWhenActorDie = true;
			summoned.actor = attacker;
			summonedHero.SetState(HeroState.NORMAL, true);
			
			summonMaxAmount.summonPartner(summonedHero);
			MatchManager.instance.PushFrameData(new FFloatText(mHero, FloatTextType.GOOD, "floating_text_summon"));
			
			
			// The position is stored as strings; the replay path turns it back into a vector with
			// float.Parse.
			MatchManager.instance.match.PushSummonedPartner(new MatchSummonPartner()
			{
				id = summondedHeroData.id,
				tplId = summondedHeroData.tplID,
				positionX = matchObject.position.x.ToString(),
				positionY = matchObject.position.y.ToString(),
				positionZ = matchObject.position.z.ToString()

			});
		}
		
	}  

	private void _SummonParnterByReplayData(Hero attacker, Hero target, int discount)
	{
		// The amount check is repeated in the loop condition, so replay creates nothing when
		// amount exceeds maxAmount. A null recorded entry is skipped.
		for (int i = 0; i < amount && amount <= maxAmount; ++i)
		{
			MatchSummonPartner partner = MatchManager.instance.match.PopSummonedPartner();
			if (partner == null) 
			{
				continue;
			}
			
			HeroDynamicData summondedHeroData = new HeroDynamicData();
			summondedHeroData.id = partner.id;
			summondedHeroData.tplID = partner.tplId;
			summondedHeroData.star = 1;
			summondedHeroData.grade = baseGrade + gradeUpByHeroLv * mHeroAction.levelIndex;
			summondedHeroData.level = baseLevel + levelUpByHeroLv * mHeroAction.levelIndex;
			summondedHeroData.other = new HeroDynamicData.OtherDotaData() { teamID = attacker.dynamicData.other.teamID };
			
			HeroData summondedHeroBaseData = HeroManager.instance.GetHeroDataClone(partner.tplId);
			summondedHeroBaseData.dynamicData = summondedHeroData;
			
			
			MatchObject matchObject = new MatchObject(Pool.GetPrefab(partner.tplId.ToString()));
			matchObject.position = new Vector3(float.Parse(partner.positionX), float.Parse(partner.positionY), float.Parse(partner.positionZ));
			// In replay, the parent is chosen by mHero's side, whereas live play uses the
			// attacker's side.
			if (mHero.isRealMine)
			{
				MatchManager.instance.myTeamMO.AddChild(matchObject);
			}
			else
			{
				MatchManager.instance.oppTeamMO.AddChild(matchObject);
			}
			
			Hero summonedHero = HeroUtil.BulidHero(matchObject, summondedHeroBaseData, false);
			summonedHero.animationColor = color;
			summonedHero.isSummoned = true;
			summonedHero.baseData = summondedHeroBaseData;
			
			Summoned summoned = summonedHero.AddEffect<Summoned>();
			summoned.isNotTheSame = isNotTheSame;
			summoned.duration = liftTime;
			summoned.destroyWhenActorDie = true;
			summoned.actor = attacker;
			summonedHero.SetState(HeroState.NORMAL, true);
			
			
			MatchManager.instance.PushFrameData(new FFloatText(mHero, FloatTextType.GOOD, "floating_text_summon"));
		}
	}

}

// One fight as the replay format: PackageConverter writes the public fields in this order (base class fields first),
// so the order of the fields of these classes is the byte layout of saved and uploaded replays.
public class MatchData
{
    public byte type;
    public long atkerID;
    public string[] bgs = new string[0];
    public byte[] random = new byte[0];
    public string atkerName = string.Empty;
    public string dfserName = string.Empty;
    public int atkerIcon;
    public int dfserIcon;
    public int atkerFrame;
    public int dfserFrame;
    public byte atkerLevel;
    public byte dfserLevel;
    public bool isAtkerWin;

    public HeroDynamicData[] dotaAtkData = new HeroDynamicData[0];
    public HeroDynamicData[] dotaDfsData = new HeroDynamicData[0];
    public MatchHeroOther[] other = new MatchHeroOther[0];
    public MatchAttachProperty[] properties = new MatchAttachProperty[0];

    public MatchAction[] actions = new MatchAction[0];
    public MatchEffects[] effects = new MatchEffects[0];
    public MatchConfirm[] confirm = new MatchConfirm[0];
    public MatchConfirmTargets[] confirmTargets = new MatchConfirmTargets[0];

    public MatchQteAction[] qteActions = new MatchQteAction[0];
    public MatchQteBtnAppear[] qteBtnAppear = new MatchQteBtnAppear[0];
    public MatchQteBtnClickAction[] qteBtnClickAction = new MatchQteBtnClickAction[0];
    public MatchQteClickFinish[] qteClickFinish = new MatchQteClickFinish[0];
    public MatchQteEffects[] qteEffects = new MatchQteEffects[0];
    public MatchSummonPartner[] summonedPartners = new MatchSummonPartner[0];
}

// hp/mp a hero starts the fight with when it is not full (expedition, guild, snatch …)
public class MatchHeroOther
{
    public short id;
    public int hp;
    public int maxHp;
    public int mp;
}

// the single targets an attacker's confirmed hits chose, in order
public class MatchConfirm
{
    public short atker;
    public short[] targets = new short[0];
}

// the target groups an attacker's confirmed multi-target hits chose, in order
public class MatchConfirmTargets
{
    public short atker;
    public MatchConfirmSingle[] targets = new MatchConfirmSingle[0];
}

public class MatchConfirmSingle
{
    public short[] targets = new short[0];
}

// a partner summoned during the fight (position as text, as the server keeps it)
public class MatchSummonPartner
{
    public short id;
    public int tplId;
    public string positionX = string.Empty;
    public string positionY = string.Empty;
    public string positionZ = string.Empty;
}

// the end of a QTE click: true when the QTE action was performed, false when it was missed
public class MatchQteClickFinish : QteRecordItem
{
    public bool isQteActionFinish;
}

// the effect of a QTE action on its targets
public class MatchQteEffects : QteRecordItem
{
    public int delayTime;
    public int deltaHurt;
    public int deltaSuperHurt;
}

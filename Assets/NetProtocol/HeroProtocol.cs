/*
 * Request and reply bodies for hero protocols, and the [Cmd] classes that give each hero protocol
 * id its reply type, description and error flag. Each Command subclass has only an empty
 * constructor; the base constructor reads the attribute.
 */
using System;
using Basic.Net.Protocol;

namespace NetProtocol
{
    public class Get_heroUp
    {
        public int id;
    }

    public class Get_heroDown
    {
        public long[] id;
    }

    // a hero of the player; the fields after pet_id go to HeroDynamicData by name
    public class Update_heroDown
    {
        public long pet_id;
        public int grade;
        public int star;
        public int level;
        public int exp;
        public int[] skillLvs;
        public int[] equipGrades;
        public int[] equipEnchs;
        public int UseSkin;
        public HeroDynamicData.HeroSkin[] HasSkins;
    }

    public class Update_BuyDown
    {
        public int points;
        public int times;
    }

    public class Update_SkillUp
    {
        public int id;
        public byte index;
    }

    public class Upload_SkillUpItem
    {
        public byte index;
        public byte count;
    }

    public class Update_SkillUp2
    {
        public int id;
        public Upload_SkillUpItem[] skills;
    }

    public class ApplyForAdvanceUp
    {
        public int id;
    }

    public class ApplyForEvolution
    {
        public int id;
    }

    public class Advance_Good_Info
    {
        public int id;
        /// <summary>
        /// Starts as an empty array rather than null, so an instance built without setting it loops
        /// over nothing.
        /// </summary>
        public GoodsSpec[] good_info = new GoodsSpec[0];
    }

    public class UpdatePhysicalStrength
    {
        public int physicalStrength;
    }

    /// <summary>
    /// The reply type is an array, so the handler receives Update_heroDown[] rather than a single
    /// record.
    /// </summary>
    [Cmd(64001, typeof(Update_heroDown[]), "update heroes", true)]
    public class Update_heroCmd : Command { public Update_heroCmd() { } }

    /// <summary>
    /// The reply type is null, so callers read no reply body.
    /// </summary>
    [Cmd(64009, null, "skill level up", true)]
    public class Update_SkillCmd : Command { public Update_SkillCmd() { } }

    [Cmd(64010, typeof(Advance_Good_Info), "hero advance", true)]
    public class ApplyForAdvanceCmd : Command { public ApplyForAdvanceCmd() { } }

    [Cmd(64011, typeof(ApplyForEvolution), "hero evolution", true)]
    public class ApplyForEvolutionCmd : Command { public ApplyForEvolutionCmd() { } }

    [Cmd(64013, typeof(Get_heroDown), "get new hero", true)]
    public class Get_heroCmd : Command { public Get_heroCmd() { } }

    [Cmd(64015, typeof(Update_BuyDown), "buy skill points", true)]
    public class Update_BuyCmd : Command { public Update_BuyCmd() { } }

    /// <summary>
    /// The final false turns showError off for this id; every other hero command here passes true.
    /// </summary>
    [Cmd(64016, typeof(UpdatePhysicalStrength), "update physical strength", false)]
    public class UpdatePhysicalStrengthCmd : Command { public UpdatePhysicalStrengthCmd() { } }
}

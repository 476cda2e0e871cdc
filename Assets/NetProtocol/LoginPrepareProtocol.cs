// Request bodies the login prepare step sends (LoginPrepareProgressPanel, Toturial, FormationProxy).
namespace NetProtocol
{
    public class Record_guide_actionUp
    {
        public short step;
    }

    public class Update_teamUp
    {
        public int[] hero_id;
        public int team_power;
    }
}

/*
 * Declares command 21010, whose payload is a Player_pet_list array of cfg_pet_id, grade, level,
 * star and queue. Pvp_PlayerPet_dataUp carries the player id.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
    [Cmd(21010,typeof(Player_pet_list[]),"玩家排行英雄详细信息", true)]
    public class Pvp_PlayerPetCmd : Command
    { 
	}

    public class Pvp_PlayerPet_dataUp {
        public long playerId;
    }

    public class Player_pet_list
    {
        public int cfg_pet_id;
        public int grade;
        public int hero_level;
        public int star;
        public int queue;
    }
}

// hero skin requests (64059 buy, 64062 wear; skinID 0 takes the skin off)
namespace NetProtocol
{
    public class BuyHeroSkinUP
    {
        public int heroID;
        public int skinID;
    }

    public class ChangeHeroSkinUP
    {
        public int heroID;
        public int skinID;
    }
}

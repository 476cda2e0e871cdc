// the side a match attachment belongs to; the values are Match.OWNER_ATKER and Match.OWNER_DFSER
public enum eDotaOwner
{
    Mine = 1,
    Enemy = 2,
}

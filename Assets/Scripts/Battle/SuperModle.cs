// when SuperHero turns its hero into the super stage: after a time, or when its health falls under a share
public enum SuperModle
{
    ONTIME,
    ONHEALTH,
}

/*
 * Player rank row with rank, name, level and res labels, backgrounds, and a selfColor value.
 */
using UnityEngine;

public class Layout_GuildPlayerRankItem : MonoBehaviour 
{
	public UILabel rankIndex;
	public UILabel guildName;
	public UILabel level;
	public UILabel res;
	public GameObject bg;
	public UISprite bgSprite;
	
	public Color selfColor;
}

/*
 * Panel layout exposing three labels: introduction, properties and property title.
 */
using UnityEngine;

public class Layout_OneHeroDetailedInfoPanel : Layout_Panel
{

    public UILabel heroIntroduce;
    public UILabel heroPropertise;
	public UILabel heroPropertyTitle;
}

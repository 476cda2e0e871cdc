/*
 * Sets a lottery card's title from the first goods template and gives every background sprite
 * under the comBg child the sprite chosen by that template's lottery type. Awake caches the label
 * and the sprites, so UpdateContent can be called again for new data.
 */
using UnityEngine;

public class LotteryNewItemTitleAndBg : MonoBehaviour 
{
	private UILabel _txtName;
    private UISprite[] _imgBGs;

	private void Awake()
	{
		_InitReference();
	}

	private void _InitReference()
	{
        // Includes inactive children, so the title label is found even while its object is hidden.
        UILabel[] labels = gameObject.GetComponentsInChildren<UILabel>( true );
		_txtName = UIUtil.GetComponentByName<UILabel>( labels, "txtName" );

        Component com = UIUtil.GetChildByName<Component>( gameObject, "comBg" );
        // Collects every sprite under comBg, inactive ones included, so that all of them change
        // together.
        _imgBGs = com.GetComponentsInChildren<UISprite>( true );
	}

    public void UpdateContent( LotteryGoodsTplItem[] itemArray )
    {
        _txtName.text = itemArray[0].name;
        // Lottery types other than these three change only the title and leave the backgrounds as
        // they were.
        switch( (LotteryDataType)itemArray[0].type )
        {
            case LotteryDataType.COIN:
                for( int iIndex = 0; iIndex < _imgBGs.Length; ++ iIndex )
                    _imgBGs[iIndex].spriteName = "js_beijing_lv";
                break;
            case LotteryDataType.DIAMOND:
                for( int iIndex = 0; iIndex < _imgBGs.Length; ++ iIndex )
                    _imgBGs[iIndex].spriteName = "js_beijing_lan";
                break;
            case LotteryDataType.SPECIAL:
                for( int iIndex = 0; iIndex < _imgBGs.Length; ++ iIndex )
                    _imgBGs[iIndex].spriteName = "js_beijing_hong";
                break;
        }
    }
}

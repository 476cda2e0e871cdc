/*
 * Holds the references and tuning values for a QTE click panel as public fields, with no methods
 * of its own.
 */
using UnityEngine;
using System;

using ClientServerCommon;
using JaldeLio;
using JaldeLio.Table;
public class Layout_QtePanel : Layout_Panel 
{
	public UIButton btnQte;
	public UISprite btnBg;
	public UILabel textQte;	
	public float fRange;
	public Int32 _iMaxClickNum;			//	最高点击数
	public float leftTime;
	public float fBtnScale;
	public float fBtnBombScale;
	public float fxTime;
}

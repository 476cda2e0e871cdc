public class ItemGoods
{
	public int goodsId;								//物品Id
	public ushort num;								//物品数量
	public GoodsEntity goodsEntity;					//物品配置
	public bool canUse;								//物品是否可用
	public GoodsType goodsType;						//物品类型
	public int getTime;
	/// <summary>
	/// 物品种类
	/// </summary>
	public enum GoodsType{
		ALL,						//所有道具
		MATERIALS,					//材料
		CONSUMABLE,					//消耗品
		CHIPS,						//碎片
		GARBAGE,					//垃圾
		NON_GOODS,					//非物品
		HERO,						//人物
		EQUIPMENTS,					//装备
		GOODS_TYPE_QTE,				//QTE类型物品
		GOODS_TYPE_BUFF,			//Buff物品
		GOODS_TYPE_PACKAGE,			//礼包类型
		GOODS_TYPE_VIRTUAL_PACKAGE,	//虚拟礼包类型
		GOODS_TYPE_PLAYER_FRAME,		//玩家头像框
		GOODS_TYPE_GUILD_FRAME,		//公会图标框
		GOODS_TYPE_PLAYER_ICON,		//玩家头像
		GOODS_TYPE_NO_ANIMATION_PACKAGE,//无界面使用宝箱

	}

	/// <summary>
	/// 物品种类 (时效类型)
	/// </summary>
	public enum GoodsExpireType {
		EXPIRE_TYPE_MANUAL = 1,						//永不过期
		EXPIRE_TYPE_FIX_DATE = 2,					//固定日期过期
		EXPIRE_TYPE_FROM_CREATING = 3,				//从物品开始创建指定天后过期
		EXPIRE_TYPE_FROM_OPEN_DAY_OR_DUPLICATED = 4,//从开服当天指定天后过期(兑换码专用)
		EXPIRE_TYPE_NTH_REFRESH_POINT = 5,			//每n天的刷新时间点(refresh_point)
	}

	/// <summary>
	/// Fills the fields from the config for goodsId. Returns false and leaves goodsEntity null when
	/// no config exists; IsExpired, LastTime and IsExpireTypeGoods all read goodsEntity.
	/// </summary>
	public bool PackagingGoods(int goodsId, ushort num)
	{
		this.goodsId = goodsId;
		this.num = num;
		goodsEntity = ItemManager.instance.GetGoodsEntity(goodsId);
		if(goodsEntity != null)
		{
			// An item counts as usable only when its config has a nonzero event_id.
			canUse = (goodsEntity.event_id != 0);
			// The config type number is cast straight to GoodsType, so it must follow the enum
			// order (ALL = 0, MATERIALS = 1, ...).
			goodsType = (GoodsType)goodsEntity.type;
			return true;
		}
		Log.Debug("itemGoods里商品为空"+goodsId);
		return false;
	}

	public void PackagingGoods(NetProtocol.GoodsArray goods)
	{
		PackagingGoods(goods.goodsId,goods.goodsNum);
	}

	public void PackagingGoods(NetProtocol.GoodsArrayExpire goods)
	{
		// getTime is set only when the config was found; otherwise it keeps its earlier value.
		if (PackagingGoods (goods.goodsId, goods.goodsNum)) {
			this.getTime = goods.time;
		}
	}

	public bool IsExpired()
	{
		GoodsExpireType expireType = (GoodsExpireType)goodsEntity.expire_type;
		return ItemManager.instance.IsExpired (expireType, getTime, goodsEntity.expire_time);
	}

	public int LastTime ()
	{
		GoodsExpireType expireType = (GoodsExpireType)goodsEntity.expire_type;
		return ItemManager.instance.LastTime (expireType, getTime, goodsEntity.expire_time);
	}

	/// <summary>
	/// 是否为 限时使用，过期自动丢弃 道具
	/// </summary>
	/// <returns><c>true</c>, if the goods expire, <c>false</c> otherwise.</returns>
	public bool IsExpireTypeGoods()
	{
		// Every expire type other than MANUAL (1) counts as time-limited, including numbers
		// outside the enum.
		return goodsEntity.expire_type != (int)GoodsExpireType.EXPIRE_TYPE_MANUAL;
	}
}

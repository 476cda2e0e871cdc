using Basic.Net.Protocol;

namespace NetProtocol {
    
    /// <summary>
    /// Id 16041; the SkinTplItem element type is declared in this same file.
    /// </summary>
    [Cmd(16041, typeof(SkinTplItem[]),"更新换肤配置", true)]
    public class Update_SkinTplCmd : Command {

    }

    /// <summary>
    /// One skin entry; expire_type is a byte, so its codes must stay within 0–255.
    /// </summary>
    public class SkinTplItem {
        /// <summary>
        /// 皮肤ID
        /// </summary>
        public int skin_id;
        /// <summary>
        /// 价格
        /// </summary>
        public int price;

        /// <summary>
        /// 过期时间类型 0：永久 1：赛季
        /// </summary>
        public byte expire_type;

        /// <summary>
        /// 皮肤到期类型为 1:赛季 时，赛季到期时间
        /// </summary>
        public int[] expire_time;
        /// <summary>
        /// 所属英雄
        /// </summary>
        public int hero_id;
        /// <summary>
        /// 皮肤的名字
        /// </summary>
        public string skinName;
    }
}

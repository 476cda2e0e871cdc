/*
 * Declares command 17003, whose payload is an array of AnouncementDown entries. Each entry has an
 * id, a picture link, the picture's placement, and int begin and end time values.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
    [Cmd(17003, typeof(AnouncementDown[]), "公告", true)]
    public class AnouncementCmd : Command
    {
    }

    public class AnouncementDown
    {
        public int id;
        public string pic_url;
        /// <summary>
        /// 0中间 1左上
        /// </summary>
        public byte pic_position;

        public int begintime;

        public int endtime;

    }
}

using System;

namespace Basic.Managers
{
    // Server time: SetSystemTime(serverNow) keeps the offset to the local clock, systemTime is the server's "now" in
    // unix seconds; CurTimeZone is the server's zone in hours, OpenServerTime the server's opening (unix seconds).
    public class TimeManager
    {
        private static TimeManager _instance;

        public static TimeManager instance
        {
            get
            {
                if (_instance == null) _instance = new TimeManager();
                return _instance;
            }
        }

        private long _offset;

        public int CurTimeZone;
        public int OpenServerTime;
        // End (unix seconds) of the limited-time hero event, from the enter-game reply; 0 while the server named none.
        public int limitedTimeHeroEndTime;

        public int systemTime
        {
            get { return (int)(DateTimeOffset.UtcNow.ToUnixTimeSeconds() + _offset); }
        }

        public int OpenServerDay
        {
            get { return OpenServerTime <= 0 ? 0 : (systemTime - OpenServerTime) / 86400; }
        }

        public void SetSystemTime(long serverTime)
        {
            _offset = serverTime - DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        }

        // Seconds from time to now (now itself for 0).
        public int GetTimeInterval(double time = 0)
        {
            return (int)(systemTime - time);
        }

        public int GetTimeServerTime(long time)
        {
            return systemTime - (int)time;
        }

        // Seconds left until time.
        public int CaculateTime(long time)
        {
            return (int)(time - systemTime);
        }

        // Seconds left until a date given as {year, month, day[, hour, minute, second]} in the server's zone.
        public int CaculateTime(int[] date)
        {
            if (date == null || date.Length < 3) return 0;
            DateTime at = new DateTime(date[0], date[1], date[2], date.Length > 3 ? date[3] : 0, date.Length > 4 ? date[4] : 0, date.Length > 5 ? date[5] : 0, DateTimeKind.Utc);
            long unix = new DateTimeOffset(at.AddHours(-CurTimeZone)).ToUnixTimeSeconds();
            return (int)(unix - systemTime);
        }

        // Seconds left of a span of days that began at createTime.
        public int CaculateNowByCreatTime(long days, long createTime)
        {
            return (int)(createTime + days * 86400 - systemTime);
        }

        public DateTime GetTime(long unixTime)
        {
            return DateTimeOffset.FromUnixTimeSeconds(unixTime).UtcDateTime.AddHours(CurTimeZone);
        }

        public DateTime GetNowTime()
        {
            return GetTime(systemTime);
        }

        // {days, hours, minutes, seconds} of a span of seconds.
        public int[] CalculateCountDown(long seconds)
        {
            if (seconds < 0) seconds = 0;
            return new int[] { (int)(seconds / 86400), (int)(seconds % 86400 / 3600), (int)(seconds % 3600 / 60), (int)(seconds % 60) };
        }

        public string ChangeTimeToString(long seconds)
        {
            if (seconds < 0) seconds = 0;
            return ChangeTimeToString((int)(seconds / 3600), (int)(seconds % 3600 / 60), (int)(seconds % 60));
        }

        public string ChangeTimeToString(int hours, int minutes, int seconds)
        {
            return string.Format("{0:D2}:{1:D2}:{2:D2}", hours, minutes, seconds);
        }

        // A span as text: "1d 02:03:04" when it is a day or more, else "02:03:04".
        public string ChangeTime(long seconds)
        {
            int[] d = CalculateCountDown(seconds);
            string clock = ChangeTimeToString(d[1], d[2], d[3]);
            return d[0] > 0 ? d[0] + "d " + clock : clock;
        }

        public bool IsLimitedTimeHeroOpen()
        {
            return limitedTimeHeroEndTime > systemTime;
        }
    }
}

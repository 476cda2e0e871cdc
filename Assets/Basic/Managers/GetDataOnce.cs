namespace Basic.Managers
{
    // Flags of the data the game asks the server for once per login (hadGetData_*) and of the screens that already
    // showed their once-per-login notice (login_*); Reset clears them all on relogin.
    public static class GetDataOnce
    {
        public static bool hadGetData_copy_active;
        public static bool hadGetData_high_copy_active;
        public static bool hadGetData_chat;
        public static bool hadGetData_day_sign;
        public static bool hadGetData_lottery;
        public static bool hadGetData_mail;
        public static bool hadGetData_pvp;

        public static bool login_limited_hero;
        public static bool login_chat;
        public static bool login_copy_active;
        public static bool login_day_sign;
        public static bool login_high_copy_active;
        public static bool login_lottery;
        public static bool login_mail;
        public static bool login_pvp;

        public static void Reset()
        {
            hadGetData_copy_active = hadGetData_high_copy_active = hadGetData_chat = hadGetData_day_sign = false;
            hadGetData_lottery = hadGetData_mail = hadGetData_pvp = false;
            login_limited_hero = login_chat = login_copy_active = login_day_sign = false;
            login_high_copy_active = login_lottery = login_mail = login_pvp = false;
        }
    }
}

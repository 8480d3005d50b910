/*
 * Holds a profile as thirty-five settable properties with no behaviour. Several string fields,
 * such as QQ, Tel and Skype, have an integer partner named with a Privacy suffix, but the pairing
 * exists only in the names, since nothing here links or checks them, and EmailPrivacy has no
 * matching string in this class.
 */
using System;

namespace VelmeRia.Model
{
    /// <summary>
    /// 用户基本资料
    /// </summary>
    public class UserBasicInfo
    {
        public string Addr { get; set; }
        public int AddrPrivacy { get; set; }
        public string AppreciateMen { get; set; }
        /// <summary>
        /// A DateTime cannot be null, so an unset birthday reads DateTime.MinValue.
        /// </summary>
        public DateTime Birthday { get; set; }
        public int BirthidayDisplay { get; set; }
        public int Constellation { get; set; }
        public int EmailPrivacy { get; set; }
        public string FavAdages { get; set; }
        public string FavBooks { get; set; }
        public string FavCartoons { get; set; }
        public string FavGames { get; set; }
        public string FavMovies { get; set; }
        public string FavMusics { get; set; }
        public string Favourite { get; set; }
        public string FavSports { get; set; }
        public string GTalk { get; set; }
        public int GTalkPrivacy { get; set; }
        /// <summary>
        /// HomeCity and HomeProv are integers, while Addr is free text; nothing here keeps them
        /// consistent.
        /// </summary>
        public int HomeCity { get; set; }
        public int HomeProv { get; set; }
        public string Mobile { get; set; }
        public int MobilePrivacy { get; set; }
        public string MSN { get; set; }
        public int MSNPrivacy { get; set; }
        public string Presetation { get; set; }
        public string QQ { get; set; }
        public int QQPrivacy { get; set; }
        public int Sex { get; set; }
        public string Skype { get; set; }
        public int SkypePrivacy { get; set; }
        public string Tel { get; set; }
        public int TelPrivacy { get; set; }
        public int UserID { get; set; }
        public int Vocation { get; set; }
        public string WebSite { get; set; }
        public int WebSitePrivacy { get; set; }
    }
}

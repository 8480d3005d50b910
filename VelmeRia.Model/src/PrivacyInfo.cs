/*
 * Twenty-two settable properties and no behaviour. The ten bool flags whose names start with Act
 * default to false. The ten EnumPrivacy values start at the enum's zero value, whatever member
 * that is, until a caller sets them. LastPostIP and LastPostTime stay null and DateTime.MinValue
 * until assigned.
 */
using System;

namespace VelmeRia.Model
{
    /// <summary>
    /// 用户隐私设置
    /// </summary>
    public class PrivacyInfo
    {
        public bool ActAddFriend { get; set; }
        public bool ActDeliver { get; set; }
        public bool ActLeaveWord { get; set; }
        public bool ActLogComment { get; set; }
        public bool ActMovieComment { get; set; }
        public bool ActPhotoLasso { get; set; }
        public bool ActPicComment { get; set; }
        public bool ActSecede { get; set; }
        public bool ActShareComment { get; set; }
        public bool ActUpdateData { get; set; }
        public string LastPostIP { get; set; }
        public DateTime LastPostTime { get; set; }
        public EnumPrivacy PrivacyEducate { get; set; }
        public EnumPrivacy PrivacyFavourite { get; set; }
        public EnumPrivacy PrivacyFriends { get; set; }
        public EnumPrivacy PrivacyGroup { get; set; }
        public EnumPrivacy PrivacyLasso { get; set; }
        public EnumPrivacy PrivacyLeaveWord { get; set; }
        public EnumPrivacy PrivacyMiniBlog { get; set; }
        public EnumPrivacy PrivacyMovies { get; set; }
        public EnumPrivacy PrivacyShare { get; set; }
        public EnumPrivacy PrivacySpace { get; set; }
    }
}

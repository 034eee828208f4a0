using System;

namespace Ralmevik.DTO.Yotpo
{
    /// <summary>
    /// The reviewer: display name, social image Uri, user id and type. IsSocialConnected is an int,
    /// not a bool.
    /// </summary>
    public class ReviewUser
    {
        public string DisplayName { get; set; }
        public Uri SocialImage { get; set; }
        public int IsSocialConnected { get; set; }
        public int UserId { get; set; }
        public string UserType { get; set; }
    }
}

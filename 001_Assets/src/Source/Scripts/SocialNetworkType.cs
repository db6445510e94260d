/// <summary>
/// Social network kinds stored in one byte, with 0 meaning undefined.
/// </summary>
public enum SocialNetworkType:byte
{
    SNT_UNDEFINED= 0,
    SNT_GOOGLE_PLAY_GAMES= 1,
    SNT_IOS_ITUNES= 2,
    SNT_FACEBOOK= 3,         
}

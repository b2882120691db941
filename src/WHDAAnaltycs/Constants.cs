/*
 * Holds analytics enumerations: the event behind a reward, where premium currency came from, the
 * network used for a share, and how a player joined a chapter.
 */
namespace WHDAAnaltycs
{
    public enum IncitingEvent
    {
        Skirmish_Victory,
        Skirmish_Defeat,
        PVE_Victory,
        PVE_Defeat,
        PVP_Victory,
        PVP_Defeat,
        Story_Victory,
        Story_Defeat,
        Achievement,
        Weekly_Reward,
        Monthly_Reward,
        /// <summary>
        /// Undefined is declared last, so its value is 11 rather than zero.
        /// </summary>
        Undefined
    }


    public enum PremiumPurchaseSource
    {
        IAP,
        Cache,
        Achievement,
        Account_Creation,
        Daily_Reward,
        Seasonal_Tournament,
        Weekly_Tournament,
        Daily_Achievement,
        Rank_Reward,
        Base_Defense,
        Rate_App,
        Ad_Archeotech_Cache,
        Special_Offer
    }

    public enum ShareType
    {
        Twitter,
        Facebook
    }

    public enum ChapterJoinMethod
    {
        Requested,
        Invited,
        Created
    }
}

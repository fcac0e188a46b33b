// A daily, weekly or monthly quest row; it shows and claims its mission as an achievement row does.
public class UIWindow_DayQuest : UIWindow_AchieveEvent
{
}

/// <summary>
/// One key per AchievementSaveManager flag, in the order of Achievement.DescriptionName.
/// </summary>
public enum AchievementName
{
	SorryMyBad,
	SorryImBad,
	NotSorry,
	Spar,
	Salute,
	IMDon,
	Trouble,
	Tan,
	Sunburn,
	Nature,
	Lover,
	Hoarder,
	Money,
	LikeMoney,
	Eat,
	Drifter,
	Survivor,
	Almost,
	Getaway
}

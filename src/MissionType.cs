// MissionType is AchievementManager.AchievementType: the same names, and the fuller list.
global using MissionType = AchievementManager.AchievementType;

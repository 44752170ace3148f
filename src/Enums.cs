/*
 * Declares shared enums for app type, ad locations and placements, purchase item types, language,
 * platform, store download and transaction states and speech queue mode; every member has an
 * explicit value.
 */
using UnityEngine;

public enum AppType{
	Free = 0
	,Paid = 1
};

/// <summary>
/// None is -1 and the named locations run from 1 to 16, leaving 0 unused, so default(CBLocation) is
/// not a declared member.
/// </summary>
public enum CBLocation{
	None = -1
	,Startup = 1
	,HomeScreen = 2
	,MainMenu = 3
	,GameScreen = 4
	,Achievements = 5
	,Quests = 6
	,Pause = 7
	,LevelStart = 8
	,LevelComplete = 9
	,TurnComplete = 10
	,IAPStore = 11
	,ItemStore = 12
	,GameOver = 13
	,LeaderBoard = 14
	,Settings = 15
	,Quit = 16
};

public enum FlurryAdPlacement{
	BannerBottom = 0
	,BannerTop = 1
	,FullScreen = 2
};

public enum IAPItemType{
	Consumable = 0
	,NonConsumable = 1
};

public enum LanguageSetting{
	English = 0
};

public enum MoPubBannerType{
	YoIamADummy = 0
};

public enum PlatformType{
	IPhone = 0
	,IPad = 1
	,IUniversal = 2
	,GooglePlay = 3
	,AmazonKindle = 4
};

public enum StoreKitDownloadState{
	Waiting = 0
	,Active = 1
	,Paused = 2
	,Finished = 3
	,Failed = 4
	,Cancelled = 5
};

public enum StoreKitTransactionState{
	Purchasing = 0
	,Purchased = 1
	,Failed = 2
	,Restored = 3
};

public enum TTSQueueMode{
	Flush = 0
	,Add = 1
};

/*
 * Holds the per-build configuration that the Unity inspector serialises. This includes the bundle
 * ID, store key, purchasable products, ad units and third-party service IDs, plus lookups over the
 * product and ad-unit arrays.
 */
using UnityEngine;
using System;

[Serializable]
public class PlatformInfo{

	public string			bundleID;
	
	public string			appPublicKey;
	
	public string			version;
	
	public AppType			appType;
	
	public LanguageSetting	languageSetting;
	
	public PlatformType		platformType;
	
	public string			platformID;
	
	public string			marketURL;
	
	public string			urlScheme;
	
	public string[]			inGameCurrencyNames;
	
	public InAppPurchaseInfo[]	inAppPurchaseInfo;
	
	public string			flurryID;
	
	public string			tapjoyID;
	public string			tapjoySKey;
	public string[]			tapjoyPayPerAction;
	
	public string			w3iID;
	public string			w3iOfferWallName;
	
	public string			aarkiID;
	public string			aarkiPlacementID;
	
	public ADUnitInfo[]		adUnitInfo;
	
	public string			ChartBoostID;
	public string			ChartBoostSignature;
	
	public string			twitterKey;
	public string			twitterSecret;
	
	public string			facebookAppID;
	public string			facebookPageURL;
	public string			facebookPostPictureURL;
	
	public string			parseAPPID;
	public string			parseRestAPIID;
	
	public string			moreGameURL;
	
	public string			askForReviewTitle;
	public string			askForReview;
	
	public string			crossPromotionGroup;
	
	/// <summary>
	/// Linear search that returns the first entry whose identifier equals the argument, so a
	/// duplicate entry later in the array is never returned. Returns null when there is no match.
	/// </summary>
	public InAppPurchaseInfo getInAppPurchaseInfo(string productIdentifier)
	{
		foreach(InAppPurchaseInfo info in inAppPurchaseInfo)
		{
			if(info.productIdentifier == productIdentifier)
				{
					return info;
				}
		}
		return null;
	}
	
	/// <summary>
	/// Copies the identifiers in array order, so index i of the result corresponds to
	/// inAppPurchaseInfo[i]. An empty array gives an empty result.
	/// </summary>
	public string[] getProductIdentifiers()
	{
		string[] identifiers = new string[inAppPurchaseInfo.Length];
		
		for(int i=0;i<identifiers.Length;i++)
		{
			identifiers[i] = inAppPurchaseInfo[i].productIdentifier;
		}

		return identifiers;
	}
	
	/// <summary>
	/// Same first-match linear search as getInAppPurchaseInfo, keyed on ID rather than adUnitID.
	/// Returns null when there is no match.
	/// </summary>
	public ADUnitInfo getADUnitInfo(string ID)
	{
		foreach(ADUnitInfo info in adUnitInfo)
		{
			if(ID == info.ID)
			{
				return info;
			}
		}
		return null;
	}
}
[Serializable]
public class ADUnitInfo
{	
	public string		ID;
	
	public MoPubBannerType	bannerType;
	
	public bool			isBottom;
	
	public string		adUnitID;
}
[Serializable]
public class InAppPurchaseInfo
{
	public string		productIdentifier;
	
	public IAPItemType	iapItemType;
	
	public CurrencyType	purchasedPointType;
	
	public int			itemRequirement;
	
	public int			amount;
}

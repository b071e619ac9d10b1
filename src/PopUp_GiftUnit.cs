/*
 * Base row of the gift list. Init copies a ranking entry into the name label, the row background
 * and the profile picture. It then passes the gift-deny value, the next-request time and the user
 * id to virtual methods, which do nothing here and are overridden by subclasses.
 */
using UnityEngine;
using System.Collections;

public class PopUp_GiftUnit : MyUI
{
	[SerializeField] private UILabel _nameLabel;
	[SerializeField] private MyNGUIDragCamera _uiDragCamera;
	[SerializeField] private UITexture _profileTexture;
	[SerializeField] private UISprite _BG;
	[SerializeField] protected bool isWish;
	[SerializeField] protected bool isGive;
	

	
	private string myFaceURL;
	public MyNGUIDragCamera UIDragCamera
	{
		get { return _uiDragCamera; }
	}
	
	public void Init(RankingUnitInfo info)
	{
		// The URL must be stored before the coroutine starts, because the coroutine reads it. A
		// null or empty URL ends the coroutine without a download.
		SetImgUrl(info.ImgUrl);
		StartCoroutine( SetProfileTexture() );
		SetRank(info.Rank);
		SetName(info.NickName);
		SetAccept(info.GiftDeny);
		SetSendRequestGift(info.NextRequestGift, info.NickName, info.Wid);
		
	}
	
	public void SetRank(int rank)
	{
		if( rank % 2 == 0 )
		{
			_BG.enabled = false;
		}
		else
		{
			_BG.enabled = true;
		}
	}
	
	public void SetName(string name)
	{
		_nameLabel.text = name;
	}
	
	public void SetImgUrl(string _ImgUrl)
	{
			myFaceURL = _ImgUrl;
	}
	
	IEnumerator SetProfileTexture()
	{
		if( string.IsNullOrEmpty(myFaceURL) )
		{
			yield break;
		}
		
		WWW www = new WWW(myFaceURL);
		yield return www;
        	if(www.error == null)
		{
			_profileTexture.mainTexture = www.texture;
        	}
	}
	
	public virtual void SetAccept( int _giftDeny )
	{
	}

	public virtual void StopCoroutineGiftTimer()
	{
	}

	public virtual void SetSendRequestGift( int _NextRequestGift, string _name, int _Wid )
	{
	}
}

/*
 * Draws an on-screen button panel in which each button builds one server request from fixed test
 * values and the user id held in the shared user info, then sends it through the network manager
 * with a reply callback. Replies arrive as the base protocol type, and each callback casts to the
 * concrete type it was paired with; some copy fields into the shared user info, hero list or
 * ranking info, and the rest only log. The wid is read from that shared store at the top of each
 * GUI pass, so requests sent after a member or game-user reply carry the updated id.
 */
using UnityEngine;
using System.Collections.Generic;

public class ProtocolTest : MonoBehaviour
{
    /// <summary>
    /// Every request is passed to this manager, and the same manager is also handed to each
    /// protocol's constructor along with its callback.
    /// </summary>
    [SerializeField] private NetworkManager _networkManager = null;

    /// <summary>
    /// Unity can call OnGUI several times per frame for layout and input events, and
    /// GUILayout.Button returns true only on the pass that handles the click, so one click sends
    /// one request.
    /// </summary>
    private void OnGUI()
    {
        // Both values are read fresh on every pass, so a Wid written by a reply callback is used
        // from the next pass on; before any such reply, it is whatever the user info already held.
        int wid       = MyApplication.Instance.UserInfoManager.GetUserInfo().Wid;
        string strUid = MyApplication.Instance.UserInfoManager.GetUserInfo().ProviderUid;
        
        // Each BeginHorizontal here is matched by an EndHorizontal further down, and GUILayout
        // needs that balance; buttons drawn between the pairs stack one per row.
        GUILayout.BeginHorizontal();
        // 신규회원등록 프로토콜 : 7
        if (GUILayout.Button("getmember"))
        {
            // Sends a fixed id string and two empty strings; the reply handler stores the returned
            // Wid for the requests that follow.
            _networkManager.SendProtocol(new Protocol_getmember("12345", string.Empty, string.Empty, TestReciveDel, _networkManager));
        }

        // 유저 기본정보 추가 프로토콜 : 12
        if (GUILayout.Button("addmember"))
        {
            // Sends a fixed id and fixed device fields; its handler also stores the Wid from the
            // reply.
            _networkManager.SendProtocol(new Protocol_addmember("12345123125", "apple", "iphone 3gs", "iOS", "ktf", "800*480", TestReciveDel_Addmember, _networkManager));
        }

        // 기기정보 업데이트 프로토콜 : 8
        if (GUILayout.Button("updatemember"))
        {
            _networkManager.SendProtocol(new Protocol_updatemember("12345", "apple", "iphone 3gs", "iOS", "ktf", "800*480", TestReciveDel_Updatemember, _networkManager));
        }

        // 게임유저 조회 프로토콜 : 13
        if (GUILayout.Button("getgameuser"))
        {
            // The user id goes out as text for this request, while most of the other requests take
            // it as an int.
            _networkManager.SendProtocol(new Protocol_getgameuser(wid.ToString(), 1, TestReciveDel_Getgameuser, _networkManager));
        }

        // 게임유저 추가 프로토콜 : 15
        if (GUILayout.Button("addgameuser"))
        {
            // Uses literal ids rather than the stored wid, so this request does not depend on an
            // earlier member reply.
            _networkManager.SendProtocol(new Protocol_addgameuser(22115, "12345123124", "OhMyNickName1", 2, "http://mydomain.com/pic.png", TestReciveDel_Addgameuser, _networkManager));
        }

        GUILayout.EndHorizontal();

        GUILayout.BeginHorizontal();
        // 유저 캐릭터 정보 리스트 30
        if (GUILayout.Button("herolist"))
        {
            _networkManager.SendProtocol(new Protocol_herolist(wid, TestReciveDel_Herolist, _networkManager));
        }

        if (GUILayout.Button("herocode"))
        {

        }

        GUILayout.EndHorizontal();

        GUILayout.BeginHorizontal();
        // 유저 이미지 URL 업데이트 57
        if (GUILayout.Button("updateuserimg"))
        {
            _networkManager.SendProtocol(new Protocol_updateuserimg(wid, "http://mydomain.com/pic.png", TestReciveDel_Updateuserimg, _networkManager));
        }

        // 게임 유저 닉네임 수정 프로토콜 59
        if (GUILayout.Button("updateusernick"))
        {
            // The nickname sent is the one already stored; the reply handler writes NewNickName
            // back into that same field.
            string strNewNickname = MyApplication.Instance.UserInfoManager.GetUserInfo().NickName;
            _networkManager.SendProtocol(new Protocol_updateusernick(wid, strNewNickname, TestReciveDel_Updateusernick, _networkManager));
        }

        GUILayout.EndHorizontal();

        GUILayout.BeginHorizontal();

        // 친구 추가 프로토콜 : 33
        if (GUILayout.Button("addfriend"))
        {
            // The ids are gathered in a list only to build the single key string below.
            List<string> addUidKeyList = new List<string>();
            addUidKeyList.Add("22115");
            addUidKeyList.Add("22116");

            // The request takes this one joined string, not the list.
            string strAddUidKey = _networkManager.GetCreateCommaStringKey(addUidKeyList);

            _networkManager.SendProtocol(new Protocol_addfriend(wid, strAddUidKey, TestReciveDel_Addfriend, _networkManager));

            // Clearing only empties the local list; the key string already built and sent is
            // unaffected because strings are immutable.
            addUidKeyList.Clear();
        }

        // 친구 삭제 프로토콜 : 34
        if (GUILayout.Button("delfriend"))
        {
            // Same pattern as addfriend: list, joined key, send, then clear.
            List<string> delUidKeyList = new List<string>();
            delUidKeyList.Add("22112");
            delUidKeyList.Add("22113");

            string strDelUidKey = _networkManager.GetCreateCommaStringKey(delUidKeyList);

            _networkManager.SendProtocol(new Protocol_delfriend(wid, strDelUidKey, TestReciveDel_Delfriend, _networkManager));

            delUidKeyList.Clear();
        }

        // 친구 리스트 조회 프로토콜 : 35
        if (GUILayout.Button("friendlist"))
        {
            _networkManager.SendProtocol(new Protocol_friendlist(wid, TestReciveDel_FriendList, _networkManager));
        }

        // 친구 랭킹 프로토콜 : 37
        if (GUILayout.Button("friendrank"))
        {
            _networkManager.SendProtocol(new Protocol_friendrank(wid, TestReciveDel_Friendrank, _networkManager));
        }

        // From here until the next BeginHorizontal, energyinfo through sendenergy sit outside any
        // horizontal group and each takes its own row.
        GUILayout.EndHorizontal();

        // 에너지 정보 확인 프로토콜 : 38
        if (GUILayout.Button("energyinfo"))
        {
            _networkManager.SendProtocol(new Protocol_energyinfo(wid, TestReciveDel_EnergyInfo, _networkManager));
        }

        // 게임 유저 다수 정보 가져오기 프로토콜 : 41
        if (GUILayout.Button("getfriendsmember"))
        {
            List<string> friendList = new List<string>();
            friendList.Add("12345123124");
            friendList.Add("12345123125");
            // Joins the two fixed ids into the one string the request takes.
            string strFriendstring = _networkManager.GetCreateCommaStringKey(friendList);

            _networkManager.SendProtocol(new Protocol_getfriendsmember(strFriendstring, TestReciveDel_GetFriendsMember, _networkManager));

            friendList.Clear();
        }

        // 탈퇴신청 프로토콜 : 42
        if (GUILayout.Button("leavemember"))
        {
            _networkManager.SendProtocol(new Protocol_leavemember(wid, TestReciveDel_LeaveMember, _networkManager));
        }

        // 탈퇴신청 취소 프로토콜 : 43
        if (GUILayout.Button("leavecancel"))
        {
            _networkManager.SendProtocol(new Protocol_leavecancel(wid, TestReciveDel_LeaveCancel, _networkManager));
        }

        // 에이전트 변경 프로토콜 : 44
        if (GUILayout.Button("changeagent"))
        {
            _networkManager.SendProtocol(new Protocol_changeagent(wid, 11111, TestReciveDel_ChangeAgent, _networkManager));
        }

        // 에너지 보내기 프로토콜 : 45
        if (GUILayout.Button("sendenergy"))
        {
            // The key is built from the same wid and target id that the request carries, so
            // changing the target means changing both arguments together.
            string strEncryptKey = _networkManager.GetCreateEncryptStringKey(wid, 22115);
            _networkManager.SendProtocol(new Protocol_sendenergy(wid, 22115, strEncryptKey, TestReciveDel_SendEnergy, _networkManager));
        }

        GUILayout.BeginHorizontal();

        // 선물받기 거부 상태 수정 프로토콜 : 46
        if (GUILayout.Button("setgiftdeny (Deny - 0)"))
        {
            // These two buttons send the same request and differ only in the flag, 0 here and 1
            // below.
            _networkManager.SendProtocol(new Protocol_setgiftdeny(wid, 0, TestReciveDel_SetGiftDeny, _networkManager));
        }

        // 선물받기 거부 상태 수정 프로토콜 : 46
        if (GUILayout.Button("setgiftdeny (Deny - 1)"))
        {
            _networkManager.SendProtocol(new Protocol_setgiftdeny(wid, 1, TestReciveDel_SetGiftDeny, _networkManager));
        }

        GUILayout.EndHorizontal();

        GUILayout.BeginHorizontal();

        // 선물받기 리스트 프로토콜 : 47
        if (GUILayout.Button("giftlist"))
        {
            _networkManager.SendProtocol(new Protocol_giftlist(wid, TestReciveDel_GiftList, _networkManager));
        }

        // 선물받기 프로토콜 : 48
        if (GUILayout.Button("acceptgift"))
        {
            // Sends the fixed value 0 with the user id.
            _networkManager.SendProtocol(new Protocol_acceptgift(wid, 0, TestReciveDel_AcceptGift, _networkManager));
        }

        // 선물보내기 프로토콜 : 49
        if (GUILayout.Button("sendgift"))
        {
            // Built from the same three values the request carries, in the same order (wid, 22116,
            // 1), so a change to either must be made in both places.
            string strEncryptKey = _networkManager.GetCreateEncryptStringKey(wid, 22116, 1);
            _networkManager.SendProtocol(new Protocol_sendgift(wid, 22116, 1, strEncryptKey, TestReciveDel_SendGift, _networkManager));
        }

        // 선물요청 프로토콜 : 50
        if (GUILayout.Button("requestgift"))
        {
            // Like sendgift but with two values, wid and 22116, matching the request's own
            // arguments.
            string strEncryptKey = _networkManager.GetCreateEncryptStringKey(wid, 22116);
            _networkManager.SendProtocol(new Protocol_requestgift(wid, 22116, strEncryptKey, TestReciveDel_RequestGift, _networkManager));
        }

        GUILayout.EndHorizontal();

        // 인벤토리 조회 프로토콜 : 51
        if (GUILayout.Button("itemcount"))
        {
            _networkManager.SendProtocol(new Protocol_itemcount(wid, TestReciveDel_ItemCount, _networkManager));
        }

        GUILayout.BeginHorizontal();

        // 초대가 캐릭터 보내기 32
        if (GUILayout.Button("invite"))
        {

        }

        // 초대가 캐릭터 가져오기 33
        if (GUILayout.Button("invitelist"))
        {
            // The reply handler logs each returned entry by index.
            _networkManager.SendProtocol(new Protocol_invitelist(wid, TestReciveDel_InviteList, _networkManager));
        }

        GUILayout.EndHorizontal();

        GUILayout.BeginHorizontal();

        // 구매 및 성공 프로토콜 : 52
        if (GUILayout.Button("buygoods"))
        {
            // The key combines wid and 1, the same 1 passed as the request's third argument;
            // strUid is the provider uid read at the top of the pass.
            string strEncryptKey = _networkManager.GetCreateEncryptStringKey(wid, 1);
            _networkManager.SendProtocol(new Protocol_buygoods(wid, strUid, 1, 0, strEncryptKey, TestReciveDel_BuyGoods, _networkManager));
        }

        // 구매 리스트 프로토콜 : 53
        if (GUILayout.Button("goodslist"))
        {
            // This request carries no user id, only the callback and manager.
            _networkManager.SendProtocol(new Protocol_goodslist(TestReciveDel_GoodsList, _networkManager));
        }

        GUILayout.EndHorizontal();

        // 영웅 장착 상태 수정 프로토콜 40
        if (GUILayout.Button("setherodeck"))
        {
            // The manager builds each setting string from the values given: three for skills and
            // boosts, two for the shop.
            string strSkillSetting = _networkManager.GetCreateNormalStringKey(1, 2, 3);
            string strBoostSetting = _networkManager.GetCreateNormalStringKey(1, 2, 3);
            string strShopSetting = _networkManager.GetCreateNormalStringKey(1, 2);

            _networkManager.SendProtocol(new Protocol_setherodeck(wid, strSkillSetting, strBoostSetting, strShopSetting, TestReciveDel_SetHeroDeck, _networkManager));
        }

        // 공지사항 리스트 프로토콜 58
        if (GUILayout.Button("Protocol_notice"))
        {
            _networkManager.SendProtocol(new Protocol_notice(TestReciveDel_Notice, _networkManager));
        }

        GUILayout.BeginHorizontal();

        // 인앱 리스트 프로토콜 43
        if (GUILayout.Button("Protocol_rechargeinfo"))
        {
            // Sends the literal 2 with no user id.
            _networkManager.SendProtocol(new Protocol_rechargeinfo(2, TestReciveDel_ReChargeInfo, _networkManager));
        }

        // 리시트 체크 프로토콜 44
        if (GUILayout.Button("Protocol_checkrecharge"))
        {
            // Kept in one local so the key and the request are built from the same value.
            int iRechargeType = 1;
            string strEncryptKey = _networkManager.GetCreateEncryptStringKey(wid, iRechargeType);
            _networkManager.SendProtocol(new Protocol_checkrecharge(wid, iRechargeType, strEncryptKey, TestReciveDel_CheckRechange, _networkManager));
        }

        GUILayout.EndHorizontal();

        GUILayout.BeginHorizontal();

        // 게임 시작 프로토콜 : 65
        if (GUILayout.Button("Protocol_gamestart"))
        {
            // The status goes out as the string "0", not as a number.
            string strCurrentStatus = "0";
            _networkManager.SendProtocol(new Protocol_gamestart(wid, strCurrentStatus, TestReciveDel_GameStart, _networkManager));
        }

        // 게임 종료 프로토콜 : 66
        if (GUILayout.Button("Protocol_gameend"))
        {
            // Filled field by field before sending; the request receives the whole object.
            NetGameEndInfo newStageInfo = new NetGameEndInfo();

            newStageInfo.Wid = wid;                                             //! 유저고유번호
            newStageInfo.Distance = 100;                                        //! 이동거리
            newStageInfo.GetCoinCount = 10;                                     //! 획득 코인수
            newStageInfo.GetHeroCoinCount = 5;                                  //! 획득 영웅 동전수
            newStageInfo.UseSpecialAttackCount = 3;                             //! 스페셜 아타끼 사용 량
            newStageInfo.DistanceJump = 50;                                     //! 점프비행거리
            newStageInfo.UseItem = 2;                                           //! 자석 사용 횟수
            newStageInfo.HuntMinion = 8;                                        //! 미니언 처치수
            newStageInfo.DistanceSmash = 60;                                    //! 슬라이딩 비행점수
            newStageInfo.DistanceFly = 70;                                      //! 일반 비행점수
            newStageInfo.GetSpecialAttackRechargeCount = 6;                     //! 스페셜 아타끼 획득 량
            newStageInfo.DailyMissionClear = 0;                                 //! 일일미션 조건 만족 유무
            newStageInfo.Score = 3000;
            // Built only after Score is assigned, so the key covers the 3000 being sent; moving
            // Score below this line would build the key from a different value than the one sent.
            newStageInfo.EncryptKey = _networkManager.GetCreateEncryptStringKey(wid, newStageInfo.Score);

            _networkManager.SendProtocol(new Protocol_gameend(newStageInfo, TestReciveDel_GameEnd, _networkManager));
        }

        GUILayout.EndHorizontal();
    }

    /// <summary>
    /// Returns each argument's text followed by '_', then the current local date and time; for
    /// ("a", 7) the result is "a_7_" followed by the year and then month, day, hour, minute and
    /// second, each two digits and separated by underscores.
    /// </summary>
    private string GetCreateDateString(params object[] oData)
    {
        // strData starts null, and += treats null as empty; with no arguments it stays null, which
        // string.Format prints as nothing, so the result begins with the year. A null argument
        // throws on ToString.
        string strData = null;
        for (int i = 0; i < oData.Length; i++)
        {
            strData += oData[i].ToString();
            strData += '_';
        }

        string strResult = null;
        // The :00 formats pad to two digits, so month 3 becomes "03"; the year is unpadded and
        // follows strData directly, because strData already ends in '_'.
        string strFormat = "{0}{1}_{2:00}_{3:00}_{4:00}_{5:00}_{6:00}";
        strResult = string.Format(strFormat, strData, 
            System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.Now.Day, System.DateTime.Now.Hour, System.DateTime.Now.Minute, System.DateTime.Now.Second);

        return strResult;
    }

    #region -= Instance Method =-

    /// <summary>
    /// Reply handler for getmember; the cast means this delegate must be paired only with
    /// Protocol_getmember, and any other type throws InvalidCastException.
    /// </summary>
    public void TestReciveDel(AProtocol protocol)
    {
        // Writing into the shared user info is what lets OnGUI's next pass send this Wid with the
        // other requests.
        MyApplication.Instance.UserInfoManager.GetUserInfo().Wid = ((Protocol_getmember)protocol).Wid;

        Debug.Log("TestRecive Wid: " + MyApplication.Instance.UserInfoManager.GetUserInfo().Wid);
        // The Wid above is stored whatever ErrorCode holds; the code is only logged.
        Debug.Log("TestRecive ErrorCode: " + ((Protocol_getmember)protocol).ErrorCode);
    }

    public void TestReciveDel_Addmember(AProtocol protocol)
    {
        MyApplication.Instance.UserInfoManager.GetUserInfo().Wid = ((Protocol_addmember)protocol).Wid;

        Debug.Log("Protocol_addmember Wid: " + MyApplication.Instance.UserInfoManager.GetUserInfo().Wid);

    }

    public void TestReciveDel_Updatemember(AProtocol protocol)
    {
        MyApplication.Instance.UserInfoManager.GetUserInfo().Wid = ((Protocol_updatemember)protocol).Wid;
        Debug.Log("Protocol_updatemember Wid: " + MyApplication.Instance.UserInfoManager.GetUserInfo().Wid);
    }

    public void TestReciveDel_Getgameuser(AProtocol protocol)
    {
        // Cast once into a local, then twelve fields are copied into the shared user info,
        // replacing what was there.
        Protocol_getgameuser getgameuser = (Protocol_getgameuser)protocol;

        MyApplication.Instance.UserInfoManager.GetUserInfo().Wid = getgameuser.Wid;
        MyApplication.Instance.UserInfoManager.GetUserInfo().GameMoney = getgameuser.GameMoney;
        MyApplication.Instance.UserInfoManager.GetUserInfo().Cash = getgameuser.Cash;
        MyApplication.Instance.UserInfoManager.GetUserInfo().CurrentAgent = getgameuser.CurrentAgent;
        MyApplication.Instance.UserInfoManager.GetUserInfo().PlayTimeLevel = getgameuser.PlayTimeLevel;
        MyApplication.Instance.UserInfoManager.GetUserInfo().ItemTimeLevel = getgameuser.ItemTimeLevel;
        MyApplication.Instance.UserInfoManager.GetUserInfo().OreRateLevel = getgameuser.OreRateLevel;
        MyApplication.Instance.UserInfoManager.GetUserInfo().HasEnergy = getgameuser.HasEnergy;
        MyApplication.Instance.UserInfoManager.GetUserInfo().MaxEnergy = getgameuser.MaxEnergy;
        MyApplication.Instance.UserInfoManager.GetUserInfo().NextEnergySec = getgameuser.NextEnergySec;
        MyApplication.Instance.UserInfoManager.GetUserInfo().RegDate = getgameuser.RegDate;
        MyApplication.Instance.UserInfoManager.GetUserInfo().GiftCount = getgameuser.GiftCount;

        Debug.Log("Protocol_getgameuser Wid: " + getgameuser.Wid);
    }

    public void TestReciveDel_Addgameuser(AProtocol protocol)
    {
        Debug.Log("Protocol_addgameuser ErrorCode: " + ((Protocol_addgameuser)protocol).ErrorCode);
    }

    public void TestReciveDel_Herolist(AProtocol protocol)
    {
        print("Protocol_herolist");

        Protocol_herolist herolist = (Protocol_herolist)protocol;

        // Walks the reply's entries by index; a reply with zero entries adds nothing.
        for (int i = 0; i < herolist.GetHeroInfoDataLength(); i++)
        {
            FHeroInfo info = herolist.GetHeroInfoData(i);


            // A new object for each entry, so the entries added to the shared hero list never
            // share an instance.
            HeroCharacterInfo characterInfo = new HeroCharacterInfo();

            // The id from the reply is stored as its character type, whatever its position.
            characterInfo.HeroID = (CharacterType)info.HeroID;

            characterInfo.SAGaugeCharge = info.SAGaugeCharge;
            characterInfo.RunDeath = info.RunDeath;
            characterInfo.KeepMagnetic = info.KeepMagnetic;
            characterInfo.KeepInvincible = info.KeepInvincible;
            characterInfo.KeepHero = info.KeepHero;
            characterInfo.MoreCoin = info.MoreCoin;
            characterInfo.SAGaugeHero = info.SAGaugeHero;
            characterInfo.ObstacleSA = info.ObstacleSA;
            characterInfo.MostCoin = info.MostCoin;
            characterInfo.ObstacleCoin = info.ObstacleCoin;
            characterInfo.RegDate = info.RegDate;

            MyApplication.Instance.UserInfoManager.GetUserInfo().HeroListInfo.AddHeroCharacterInfo(characterInfo);
            print(characterInfo.HeroID);


        }
    }

    public void TestReciveDel_Friendrank(AProtocol protocol)
    {
        print("Protocol_friendrank");

        Protocol_friendrank friendrank = (Protocol_friendrank)protocol;
        // Only empties the stored ranking entries; nothing from the reply is read here.
        MyApplication.Instance.UserInfoManager.GetRankingInfo().ClearRankingUnitInfos();
    }

    public void TestReciveDel_Updateuserimg(AProtocol protocol)
    {
        print("Protocol_updateuserimg");

        Protocol_updateuserimg updateuserimg = (Protocol_updateuserimg)protocol;
        // Stores the image URL that the reply carries, not the one typed into the request.
        MyApplication.Instance.UserInfoManager.GetUserInfo().UserImgUrl = updateuserimg.NewImgUrl;
    }

    public void TestReciveDel_Updateusernick(AProtocol protocol)
    {
        print("Protocol_updateusernick");

        Protocol_updateusernick updateusernick = (Protocol_updateusernick)protocol;
        // Stores the name carried by the reply into the same field that updateusernick reads when
        // it sends.
        MyApplication.Instance.UserInfoManager.GetUserInfo().NickName = updateusernick.NewNickName;
    }

    public void TestReciveDel_Addfriend(AProtocol protocol)
    {
        Protocol_addfriend addfriend = (Protocol_addfriend)protocol;
        print("Add Friend Error Code : " + addfriend.ErrorCode);
    }

    public void TestReciveDel_Delfriend(AProtocol protocol)
    {
        Protocol_delfriend delfriend = (Protocol_delfriend)protocol;
        print("Del Friend Error Code : " + delfriend.ErrorCode);
    }

    /// <summary>
    /// This handler and the ones below cast the reply to its concrete type and log a label; the
    /// cast is what throws if a callback is paired with the wrong request.
    /// </summary>
    public void TestReciveDel_FriendList(AProtocol protocol)
    {
        print("Protocol_friendlist");

        Protocol_friendlist friendlist = (Protocol_friendlist)protocol;
    }

    public void TestReciveDel_EnergyInfo(AProtocol protocol)
    {
        print("Protocol_energyinfo");

        Protocol_energyinfo energyinfo = (Protocol_energyinfo)protocol;
    }

    public void TestReciveDel_GetFriendsMember(AProtocol protocol)
    {
        print("Protocol_getfriendsmember");

        Protocol_getfriendsmember getfriendsmember = (Protocol_getfriendsmember)protocol;
    }

    public void TestReciveDel_LeaveMember(AProtocol protocol)
    {
        print("Protocol_leavemember");

        Protocol_leavemember leavemember = (Protocol_leavemember)protocol;
    }

    public void TestReciveDel_LeaveCancel(AProtocol protocol)
    {
        print("Protocol_leavecancel");

        Protocol_leavecancel leavecancel = (Protocol_leavecancel)protocol;
    }

    public void TestReciveDel_ChangeAgent(AProtocol protocol)
    {
        print("Protocol_changeagent");

        Protocol_changeagent changeagent = (Protocol_changeagent)protocol;
        if (changeagent.ErrorCode == 0)
        {

        }
    }

    public void TestReciveDel_SendEnergy(AProtocol protocol)
    {
        print("Protocol_sendenergy");

        Protocol_sendenergy sendenergy = (Protocol_sendenergy)protocol;
    }

    public void TestReciveDel_SetGiftDeny(AProtocol protocol)
    {
        print("Protocol_setgiftdeny");

        Protocol_setgiftdeny setgiftdeny = (Protocol_setgiftdeny)protocol;
    }

    public void TestReciveDel_GiftList(AProtocol protocol)
    {
        print("Protocol_giftlist");

        Protocol_giftlist giftlist = (Protocol_giftlist)protocol;
    }

    public void TestReciveDel_AcceptGift(AProtocol protocol)
    {
        print("Protocol_acceptgift");

        Protocol_acceptgift acceptgift = (Protocol_acceptgift)protocol;
    }

    public void TestReciveDel_SendGift(AProtocol protocol)
    {
        print("Protocol_sendgift");

        Protocol_sendgift sendgift = (Protocol_sendgift)protocol;
    }

    public void TestReciveDel_RequestGift(AProtocol protocol)
    {
        print("Protocol_requestgift");

        Protocol_requestgift requestgift = (Protocol_requestgift)protocol;
    }

    public void TestReciveDel_ItemCount(AProtocol protocol)
    {
        print("Protocol_itemcount");

        Protocol_itemcount itemcount = (Protocol_itemcount)protocol;
    }

    public void TestReciveDel_Invite(AProtocol protocol)
    {
        print("Protocol_invite");

        Protocol_invite invite = (Protocol_invite)protocol;
    }

    public void TestReciveDel_InviteList(AProtocol protocol)
    {
        print("Protocol_invitelist");

        Protocol_invitelist invitelist = (Protocol_invitelist)protocol;

        // Count() is the protocol's own method; each index in range is passed to GetInviteUserData
        // and logged.
        for (int i = 0; i < invitelist.Count(); i++)
        {
            print("Kakao ID : " + invitelist.GetInviteUserData(i));
        }
    }

    public void TestReciveDel_BuyGoods(AProtocol protocol)
    {
        print("Protocol_buygoods");

        Protocol_buygoods buygoods = (Protocol_buygoods)protocol;
    }

    public void TestReciveDel_GoodsList(AProtocol protocol)
    {
        print("Protocol_goodslist");

        Protocol_goodslist goodslist = (Protocol_goodslist)protocol;
    }

    public void TestReciveDel_SetHeroDeck(AProtocol protocol)
    {
        print("Protocol_setherodeck");

        Protocol_setherodeck goodslist = (Protocol_setherodeck)protocol;
    }

    public void TestReciveDel_Notice(AProtocol protocol)
    {
        print("Protocol_notice");

        Protocol_notice notice = (Protocol_notice)protocol;

        // Logs the index, type and content of each entry; an empty list logs only the label above.
        for (int i = 0; i < notice.GetNoticeInfoDataLength(); i++)
        {
            NoticeUnitInfo data = notice.GetNoticeInfoData(i);

            print("Notice " + i + " - " + data.NoticeType + " / " + data.Content);
        }
    }

    public void TestReciveDel_ReChargeInfo(AProtocol protocol)
    {
        print("Protocol_rechargeinfo");

        Protocol_rechargeinfo rechargeinfo = (Protocol_rechargeinfo)protocol;
    }

    public void TestReciveDel_CheckRechange(AProtocol protocol)
    {
        print("Protocol_checkrecharge");

        Protocol_checkrecharge checkrecharge = (Protocol_checkrecharge)protocol;
    }

    public void TestReciveDel_GameStart(AProtocol protocol)
    {
        print("Protocol_gamestart");

        Protocol_gamestart gamestart = (Protocol_gamestart)protocol;
    }

    public void TestReciveDel_GameEnd(AProtocol protocol)
    {
        print("Protocol_gameend");

        Protocol_gameend gameend = (Protocol_gameend)protocol;
    }

    #endregion
}

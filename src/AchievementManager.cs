/*
 * Decides which Google Play Games achievements to unlock by checking requirements from a data
 * table against play results and saved progress. Start makes this component a persistent
 * singleton, loads the requirement table through AchievementReqTableParser, subscribes a
 * GPGSEventListener and requests sign-in if the player opted in. The listener's events call
 * SetAuthenticated, which marks the session online or offline and, when online, rebuilds the
 * paired metadata and status lists from the service. CheckAchievements then walks the metadata,
 * finds each identifier's AchievementReqData and calls GiveAchievement when AchievementReqMet
 * holds. Callers should set gameEndInfo first, since most requirement styles read it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

    public class AchievementManager : MonoBehaviour
    {
        /// <summary>
        /// Requirement styles are parsed from the second token of each table row. Every value up to
        /// SummonUniqueHero has its own case in AchievementReqMet. The value max has no case, so it
        /// falls to the default branch and is never met.
        /// </summary>
        public enum AchievementType
        {
            Distance = 0,
            GetCoin,
            UseSpecialAttack,
            DistanceJumpHero,
            UseItem,
            HuntMinion,
            DistanceSmashHero,
            PlayCount,
            GetHeroBadge,
            InviteFriends,
            DistanceFlyHero,
            GetSARecharger,
            GetCoinBonus,
            Assemble,
            LevelAgent,
            HeroKillMinion,
            KillMinionJump,
            UpgradeHeroes,
            SummonHero,
            SummonUniqueHero,

            max,
        }

        /// <summary>
        /// PlayerPrefs key read before sign-in. Only a stored value of 1 triggers authentication,
        /// and a missing key reads as 0.
        /// </summary>
        public const string GOOGLE_PLAY_OPT_IN_KEY = "RJS_GPG_DID_OPT_IN";

        private static AchievementManager _instance = null;
        public static AchievementManager Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// Online is true only in kLoggedIn. The kInitializing state set by Start therefore behaves
        /// like logged out until the listener reports a result.
        /// </summary>
        private enum ELoginState
        {
            kNotLoggedIn,
            kInitializing,
            kLoggedIn,
        }

        private ELoginState _eState;

        /// <summary>
        /// Parallel lists rebuilt by SetAuthenticated in the same order, one entry per service
        /// achievement. The setters below store the caller's list itself, so later rebuilds clear
        /// and refill that same list object.
        /// </summary>
        private List<AchievementMetaData> _vAchievementMetaData = new List<AchievementManager.AchievementMetaData>();
        private List<AchievementData> _vAchievementData = new List<AchievementManager.AchievementData>();

        /// <summary>
        /// Requirement rows keyed by achievement identifier, because AchievementReqData.GetKey
        /// returns the row's first token.
        /// </summary>
        private SingleKeyDataManager _achievementReqs;
        /// <summary>
        /// Results of the last game, read by AchievementReqMet through Instance. While this is
        /// null, every style that reads it evaluates as not met.
        /// </summary>
        public NetGameEndInfo gameEndInfo;
        private GPGSEventListener _gce;


        // Use this for initialization
        void Start()
        {

            // A second instance only logs an error and then replaces the stored one, so Instance
            // points at the newest component.
            if (_instance != null)
            {
                Debug.LogError("Double instantiation of AchievementManager singleton.");
            }

            // make sure this transform is not destroyed when loading new level.
            DontDestroyOnLoad(this);
            _instance = this;

            // load our achievements
            AchievementManager.AchievementReqTableParser parser = new AchievementManager.AchievementReqTableParser();
            // Requirements are loaded before sign-in is requested, so CheckAchievements can look
            // them up as soon as metadata arrives.
            _achievementReqs = new SingleKeyDataManager("RawResources/Data/AchievementsAndroid", parser);

            // Set before the listener starts, so a later result event can move the state to logged
            // in or logged out.
            _eState = ELoginState.kInitializing;
            
            // Handlers are attached before authentication is requested, so the sign-in result
            // events can reach SetAuthenticated.
            _gce = new GPGSEventListener();
            _gce.Start();
            AuthenticateUser();
        }

        public void AuthenticateUser()
        {
            AndroidAuthenticate();
            return;
        }

        /// <summary>
        /// Sign-in runs only for players who opted in. Otherwise nothing here changes the state,
        /// and Online stays false.
        /// </summary>
        private void AndroidAuthenticate()
        {
            int opt_in = PlayerPrefs.GetInt(GOOGLE_PLAY_OPT_IN_KEY);
            if (opt_in == 1)
            {
                PlayGameServices.authenticate();
                
            }
            else
            {
                print("Not authenticating with Google Play because player has not opted in.");
            }
        }

        // Update is called once per frame
        void Update()
        {


        }
        /// <summary>
        /// Detaches the listener's handlers and clears the singleton reference, so no further
        /// events reach this instance.
        /// </summary>
        private void Destroy()
        {
            _gce.Disable();
            _gce = null;

            _instance = null;
        }
        

        public void SyncAchievements()
        {
        }

        /// <summary>
        /// Replaces the metadata list with the caller's list. CheckAchievements iterates whatever
        /// list is stored here.
        /// </summary>
        public void SetAchievementMetaData(List<AchievementManager.AchievementMetaData> vAchievementMetaData)
        {
            Debug.Log("@@@@@@@@ ----==== Setting Achievement MetaData");
            _vAchievementMetaData = vAchievementMetaData;
        }

        public void SetAchievementData(List<AchievementManager.AchievementData> vAchievementData)
        {
            Debug.Log("@@@@@@@@ ----==== Setting Achievement Data");
            _vAchievementData = vAchievementData;
        }

        /// <summary>
        /// The listener calls this with false on authentication failure or sign-out. It calls it
        /// with true from its reload-succeeded handler, and it requests that reload when
        /// authentication succeeds.
        /// </summary>
        public void SetAuthenticated( bool bAuth )
        {
            _eState = bAuth ? ELoginState.kLoggedIn : ELoginState.kNotLoggedIn;
            
            if ( _eState == ELoginState.kLoggedIn )
            {
                string sData = string.Empty;
                string sDataData = string.Empty;
                List<GPGAchievementMetadata> vMData = PlayGameServices.getAllAchievementMetadata();

                // If the service returns no metadata, the previous lists are kept. Otherwise both
                // lists are cleared and refilled together, so index i in each refers to the same
                // achievement.
                if ( vMData != null )
                {
                    _vAchievementMetaData.Clear();
                    _vAchievementData.Clear();
                    for ( int iIndex=0; iIndex<vMData.Count; ++iIndex )
                    {

                        GPGAchievementMetadata objData = vMData[iIndex];

                        AchievementMetaData objNewMetaData = new AchievementMetaData();
                        objNewMetaData.identifier = objData.achievementId;
                        objNewMetaData.description = objData.achievementDescription;
                        objNewMetaData.title = objData.name;
                        // A negative service state marks the achievement hidden, and a state of 0
                        // marks it completed.
                        objNewMetaData.isHidden = objData.state < 0;
                        objNewMetaData.unachievedDescription = objData.achievementDescription;
                        objNewMetaData.maximumPoints = (int)objData.numberOfSteps;
                        _vAchievementMetaData.Add( objNewMetaData );
                        
                        // Titles and status fields are gathered only for the two log lines after
                        // the loop.
                        sData += objNewMetaData.title + " ";

                        AchievementData objNewAchievementData = new AchievementData();
                        objNewAchievementData.identifier = objData.achievementId;
                        objNewAchievementData.isHidden = ( objData.state < 0 );
                        objNewAchievementData.completed = objData.state == 0;
                        // Progress is scaled by 100, so a progress of 0.25 becomes a
                        // percentComplete of 25.
                        objNewAchievementData.percentComplete = (float)objData.progress * 100.0f;
                        _vAchievementData.Add( objNewAchievementData );
                        
                        sDataData += objNewAchievementData.identifier + "," + objData.progress + "," + objData.state + "," + objData.completedSteps + "," + objData.type;
                        
                        
                    }


                    Debug.Log ("== achievementMetadataLoaded " + sData);
                    Debug.Log ("== achievementDataLoaded " + sDataData);
                    
                }


            }
        }

        public bool Online
        {
            get { return (_eState == ELoginState.kLoggedIn); }
        }

        /// <summary>
        /// Linear search by identifier, where the first matching entry decides. An unknown
        /// identifier or an offline session reads as not completed.
        /// </summary>
        public bool HasAchievement(string sID)
        {
            
            if ( !Online )
                return false;
            
        	for ( int iIndex=0; iIndex<_vAchievementData.Count; ++iIndex )
            {
                AchievementData objData = _vAchievementData[iIndex];
                if ( objData.identifier == sID )
				{
					return objData.completed;
				}
            }
            return false;
        }

        /// <summary>
        /// Clears only the local status list and sends nothing to the service. Until
        /// SetAuthenticated rebuilds the list, HasAchievement reports false for every identifier.
        /// </summary>
        public void ResetAchievements()
        {
            _vAchievementData.Clear();
        }

        public void ShowAchievements()
        {
      		PlayGameServices.showAchievements();
        }

		/// <summary>
		/// Unlocks through the service only when online and not already completed locally. The
		/// local status list is not updated here, so a later call for the same identifier sends
		/// another unlock until the lists are rebuilt.
		/// </summary>
		public void GiveAchievement(string sID)
		{
            if ( !Online )
                return;

            if ( HasAchievement(sID) )
            {
                Debug.Log("@@@@@@@=========== ALREADY HAS ACHIEVEMENT" + sID);
                return;
            }
            Debug.Log("@@@@@@@=========== UNLOCKING ACHIEVEMENT" + sID);
            PlayGameServices.unlockAchievement(sID, true);
        }

        /// <summary>
        /// Iterates the metadata list, so nothing is checked while that list is empty. Each
        /// unfinished achievement is matched to its requirement row by identifier. While offline,
        /// requirements are still evaluated and logged, but GiveAchievement returns early.
        /// </summary>
        public void CheckAchievements()
        {
            for(int iIndex = 0; iIndex<_vAchievementMetaData.Count; ++iIndex)
            {
                AchievementManager.AchievementMetaData objMetaData = _vAchievementMetaData[iIndex];
                Debug.Log("== Achievement Check: " + objMetaData.identifier);
                
                if(!HasAchievement(objMetaData.identifier))
                {
                    AchievementReqData objAchievementData = (AchievementReqData)_achievementReqs.GetData(objMetaData.identifier);
                    // A null row is only logged, so an achievement without a table entry is never
                    // unlocked here.
                    if(objAchievementData != null)
                    {
                        bool bReq = objAchievementData.AchievementReqMet();
                        if(bReq)
                        {
                            Debug.Log("== Achievement Met: " + objMetaData.identifier);
                            GiveAchievement(objMetaData.identifier);
                        }
                        else
                        {
                            Debug.Log("== Achievement Not Met: " + objMetaData.identifier);
                        }
                    }
                    else
                    {
                        Debug.Log("== Achievement Missing Data: " + objMetaData.identifier);
                    }
                }
                else
                {
                    Debug.Log("== Achievement Has: " + objMetaData.identifier);
                }
            }
        }

        /// <summary>
        /// Description fields for one service achievement, filled by SetAuthenticated. isHidden
        /// stays true until it is set from the service state.
        /// </summary>
        public class AchievementMetaData
        {
            public int maximumPoints;
            public string identifier = string.Empty;
            public string description = string.Empty;
            public string unachievedDescription = string.Empty;
            public bool isHidden = true;
            public string title = string.Empty;
        }

        /// <summary>
        /// Status for one service achievement, matched to its metadata by identifier. The completed
        /// flag is what HasAchievement reports.
        /// </summary>
        public class AchievementData
        {
            public bool completed;
            public DateTime lastReportedDate;
            public float percentComplete;
            public string identifier = string.Empty;
            public bool isHidden = true;
        }

        /// <summary>
        /// One table row: identifier, requirement style, numeric threshold, and an optional string
        /// argument that HeroKillMinion parses as a character type.
        /// </summary>
        public class AchievementReqData : SingleKeyData
        {
            public AchievementReqData(string ID1, AchievementType AchievementStyle, float AchievementParam, string AchievementParam2)
            {
                _ID1 = ID1;
                _AchievementStyle = AchievementStyle;
                _AchievementParam = AchievementParam;
                _AchievementParam2 = AchievementParam2;
            }

            //
            // properties
            //
            
            // required
            public string ID1
            {
                get { return _ID1; }
            }
            // required
            public AchievementType AchievementStyle
            {
                get { return _AchievementStyle; }
            }
            // optional
            public float AchievementParam
            {
                get { return _AchievementParam; }
            }
            public string AchievementParam2
            {
                get { return _AchievementParam2; }
            }

            /// <summary>
            /// The identifier is the key, so it must equal the service achievement id for
            /// CheckAchievements to find this row.
            /// </summary>
            override public object GetKey()
            {
                return _ID1;
            }
            
            private string _ID1;
            private AchievementType _AchievementStyle;
            private float _AchievementParam;
            private string _AchievementParam2;
            
            /// <summary>
            /// Evaluates this row's style against current data. Most styles compare a counter with
            /// AchievementParam using &gt;=; for example, Distance with a param of 1000 passes for
            /// a distance of 1000 or 1200 and fails for 999. The lookups before the switch run for
            /// every style.
            /// </summary>
            public bool AchievementReqMet()
            {
                PlayGame _pPlay = (PlayGame)Play.Instance;
                MissionInfo _missionInfo = MyApplication.Instance.UserInfoManager.GetUserInfo().MissionInfo;
                NetGameEndInfo _GameEndInfo = AchievementManager.Instance.gameEndInfo;
                int _InviteFriends = MyApplication.Instance.UserInfoManager.GetUserInfo().MissionInfo.InviteFriends;

                switch (_AchievementStyle)
                {
                    case AchievementType.Distance:
                    {
                        if (_GameEndInfo == null)
                            return false;
                        return _GameEndInfo.Distance >= AchievementParam;
                    }

                    case AchievementType.GetCoin:
                    {
                        if (_GameEndInfo == null)
                            return false;
                        return _GameEndInfo.GetCoinCount >= AchievementParam;
                    }
                    case AchievementType.UseSpecialAttack:
                    {
                        if (_GameEndInfo == null)
                            return false;
                       return _GameEndInfo.UseSpecialAttackCount >= AchievementParam;
                    }
                    case AchievementType.DistanceJumpHero:
                    {
                        if (_GameEndInfo == null)
                            return false;
                        return _GameEndInfo.DistanceJump >= AchievementParam;
                    }

                    case AchievementType.UseItem:
                    {
                        if (_GameEndInfo == null)
                            return false;
                        return _GameEndInfo.UseItem >= AchievementParam;
                    }

                    case AchievementType.HuntMinion:
                    {
                        if (_GameEndInfo == null)
                            return false;
                        return _GameEndInfo.HuntMinion >= AchievementParam;
                    }

                    case AchievementType.DistanceSmashHero:
                    {
                        if (_GameEndInfo == null)
                            return false;
                        return _GameEndInfo.DistanceSmash >= AchievementParam;
                    }

                    // PlayCount and InviteFriends read saved progress rather than gameEndInfo, so
                    // they can pass with no game result set.
                    case AchievementType.PlayCount:
                    {
                        return SaveManager.GetGamePlayCount() >= AchievementParam;
                    }

                    // GetHeroBadge and SummonHero compare the same counter, GetHeroCoinCount.
                    case AchievementType.GetHeroBadge:
                    {
                        if (_GameEndInfo == null)
                            return false;
                        return _GameEndInfo.GetHeroCoinCount >= AchievementParam;
                    }

                    case AchievementType.InviteFriends:
                    {
                        return _missionInfo.InviteFriends >= AchievementParam;
                    }
                        
                    case AchievementType.DistanceFlyHero:
                    {
                        if (_GameEndInfo == null)
                            return false;
                        return _GameEndInfo.DistanceFly >= AchievementParam;
                    }
                        
                    case AchievementType.GetSARecharger:
                    {
                        if (_GameEndInfo == null)
                            return false;
                        return _GameEndInfo.GetSpecialAttackRechargeCount >= AchievementParam;
                    }
                        
                    case AchievementType.GetCoinBonus:
                    {
                        if (_GameEndInfo == null)
                            return false;
                        return _GameEndInfo.GetCoinBonus >= AchievementParam;
                    }
                        
                    // Counts purchased heroes that have character data, are not of the FourMan
                    // hero type and report HasGatcha. With three such heroes and a param of 3, the
                    // requirement is met.
                    case AchievementType.UpgradeHeroes:
                    {
                        if (Play.Instance == null || Play.Instance.PlayDataController == null)
                            return false;

                        int iNumHeroes = Play.Instance.PlayDataController.GetNumPlayHeroData();

                        int iCount = 0;
                        for (int iHero = 0; iHero < iNumHeroes; ++iHero)
                        {
                            PlayHeroData hero = Play.Instance.PlayDataController.GetPlayHeroData(iHero);
                            if(hero == null) continue;
                            if(!hero.IsPurchased) continue;

                            CharacterData cData = DataManager.GetCharacterData(hero.CharacterType);
                            if(cData == null) continue;
                            
                            if(cData.HeroType == HeroType.FourMan) continue;


                            if(hero.HasGatcha())
                            {
                                iCount++;
                            }
                        }

                        return iCount >= AchievementParam;
                    }
                    // Needs all three character stat levels above 7, that is 8 or more, and
                    // ignores AchievementParam. Any lower level breaks out to the final return
                    // false.
                    case AchievementType.LevelAgent:
                    {
                        if (Play.Instance == null || Play.Instance.PlayDataController == null)
                            return false;

                        int iNumHeroes = Play.Instance.PlayDataController.GetNumPlayHeroData();

                        if(Play.Instance.PlayDataController.CharacterStatGainCrystalLevel > 7 &&
                           Play.Instance.PlayDataController.CharacterStatKeepActivityLevel > 7 &&
                           Play.Instance.PlayDataController.CharacterStatKeepItemLevel > 7)
                        {
                            return true;
                        }
                        break;
                    }
                    // Needs all five listed character types to be purchased, and ignores
                    // AchievementParam. The first missing or unpurchased one returns false.
                    case AchievementType.Assemble:
                    {
                        if (Play.Instance == null || Play.Instance.PlayDataController == null)
                            return false;

                        CharacterType[] vKeys = new CharacterType[] {
																		CharacterType.IronMan,
																		CharacterType.Hulk,
																		CharacterType.CaptainAmerica,
																		CharacterType.BlackWidow,
																		CharacterType.Thor,
																	};


                        for(int i = 0;i<5; i++)
                        {
                            PlayHeroData hData = Play.Instance.PlayDataController.GetPlayHeroData(vKeys[i]);
                            if(hData != null && hData.IsPurchased)
                            {
                                continue;
                            }
                            else
                            {
                                return false;
                            }
                        }
                        return true;
                    }
                    // AchievementParam2 names the character type whose PlayInfo.GetMinionHeroDead
                    // count is compared with AchievementParam. A count below the threshold breaks
                    // out to return false.
                    case AchievementType.HeroKillMinion:
                    {
                        if (Play.Instance == null || Play.Instance.PlayDataController == null)
                            return false;

                        CharacterType iType = (CharacterType)Common.Parse(typeof(CharacterType), _AchievementParam2);
                        int iCount = Play.Instance.PlayInfo.GetMinionHeroDead(iType);
                        if(iCount >= AchievementParam )
                        {
                            return true;
                        }
                        break;
                    }
                    case AchievementType.KillMinionJump:
                    {
                        if (_GameEndInfo == null)
                            return false;
                        return _GameEndInfo.JumpMinion >= AchievementParam;
                    }
                    
                    case AchievementType.SummonHero:
                    {
                        if (_GameEndInfo == null)
                            return false;
                        return _GameEndInfo.GetHeroCoinCount >= AchievementParam;
                    }
                    case AchievementType.SummonUniqueHero:
                    {
                        if (_GameEndInfo == null)
                            return false;
                        return _GameEndInfo.GetUniqueHeroCoinCount >= AchievementParam;
                    }

                    // The value max, or any number outside the enum, ends up here.
                    default:
                        return false;
                }


                // Reached only when LevelAgent or HeroKillMinion break without meeting their
                // condition.
                return false;
            }
        }

        public class AchievementReqTableParser : ADataTableParser
        {
            /// <summary>
            /// Tokens 0 and 1 are required. Token 2 is the float threshold and becomes 0 when
            /// absent; token 3 is the string argument and becomes empty when absent. A two-token
            /// row therefore gets threshold 0, which any count of zero or more meets.
            /// </summary>
            protected override AData ReadData(string[] tokens)
            {
                int idx = 0;
                string ID1 = tokens[idx++];
                AchievementType AchievementStyle = (AchievementType)Common.Parse(typeof(AchievementType), tokens[idx++]);
                float AchievementParam = (tokens.GetLength(0) > 2) ? (float)Common.Parse(typeof(float), tokens[idx++]) : 0;
                string AchievementParam2 = (tokens.GetLength(0) > 3) ? tokens[idx++] : string.Empty;

                AchievementManager.AchievementReqData data = new AchievementManager.AchievementReqData(ID1, AchievementStyle, AchievementParam, AchievementParam2);

                return data;
           }
        }
    }

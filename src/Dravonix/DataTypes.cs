namespace Dravonix
{

    public class DataAttackMonsterParameter
    {
    }

    public class DataAttackParameter
    {
    }

    public class DataBattle
    {
    }

    public class DataBuff
    {
    }

    public class DataCardGallery
    {
        public enum CardGalleryAwardState
        {
        }

        public enum CardGalleryState
        {
        }
    }

    public class DataChapterAwardItem
    {
        public enum ChapterAwardType
        {
        }
    }

    public class DataChapterAwards
    {
    }

    public class DataDebuff
    {
    }

    public class DataDungeonActivities
    {
    }

    public class DataDungeonActivity
    {
        public enum ActivityType
        {
        }
    }

    public class DataDungeonHistory
    {
    }

    public class DataDungeonState
    {
        public enum State
        {
        }
    }

    public class DataFightDebugReplay
    {
        public enum Error
        {
        }

        public class Header
        {
        }
    }

    public class DataFightLog
    {
        public class EnvInfo
        {
        }
    }

    public class DataFightLogActionExplodeBombs : DataFightLogItem
    {
    }

    public class DataFightLogActionKillMonsters : DataFightLogItem
    {
    }

    public class DataFightLogActionMoveCell : DataFightLogItem
    {
    }

    public class DataFightLogActionRevive : DataFightLogItem
    {
    }

    public class DataFightLogActionSelectTarget : DataFightLogItem
    {
    }

    public class DataFightResult
    {
    }

    public class DataFightStateCheckSum
    {
    }

    public class DataFightStatistics
    {
    }

    public class DataFriendRecommand
    {
    }

    public class DataInviteCode
    {
    }

    public class DataLocal
    {
    }

    public class DataLocalChange
    {
    }

    public class DataLocalFight
    {
        /// <summary>
        /// The dungeon of the fight in progress, or null.
        /// </summary>
        public DataDungeon dungeon;

        public enum Type
        {
        }
    }

    public class DataLoginAddFriendPoint
    {
    }

    public class DataLoginAward
    {
        public enum LoginAwardType
        {
        }
    }

    public class DataLoginAwardDays
    {
    }

    public class DataLottery
    {
    }

    public class DataMail
    {
        public enum Type
        {
        }
    }

    public class DataMailSystem
    {
    }

    public class DataMonster
    {
    }

    public class DataNewState
    {
    }

    public class DataRandomState
    {
    }

    public class DataRanking
    {
    }

    public class DataRankingItem
    {
    }

    public class DataRankingItemTeam
    {
    }

    public class DataSerial
    {
    }

    public class DataServer
    {
    }

    public class DataSettings
    {
    }

    public class DataSignInDays
    {
    }

    public class DataSignItem
    {
        public enum SignAwardType
        {
        }
    }

    public class DataTask
    {
    }

    public class DataTaskItem
    {
        public enum TaskAwardType
        {
        }
    }

    public class DataTeamSystem
    {
    }

    public class DataTutorialHistory
    {
    }

    public class DataVip
    {
    }

    public class DataVipItem
    {
        public enum VipAwardType
        {
        }
    }
}

/*
 * Builds one process-wide lookup table that maps a runtime Type to a fixed 32-character
 * hexadecimal string. The keys cover configuration classes, data classes, their nested types,
 * arrays, closed generic collections and several built-in types. A static constructor allocates
 * the table once and fills it before any code can read GeneratorVersion.typeMd5. Lookups match the
 * exact Type object, so a collection, array or nested type needs its own entry and never falls
 * back to its element or outer type. Many keys, including the primitives and numerous nested
 * types, share one identical value, while string, arrays and collections get distinct ones.
 */
using System;
using System.Collections.Generic;

namespace Dravonix.Generated
{
    /// <summary>
    /// Holds no instance state, so creating an instance adds nothing and every caller shares the
    /// one static table. Reading typeMd5 is what makes the static constructor below run. Code that
    /// only names the class in a typeof or a generic argument does not fill the table.
    /// </summary>
    public class GeneratorVersion
    {
        /// <summary>
        /// Keyed by System.Type with the default equality comparer, so a key matches only the very
        /// same Type object: typeof(List&lt;int&gt;), typeof(int[]) and typeof(int) are three
        /// unrelated keys. Reading a missing key through the indexer throws KeyNotFoundException.
        /// TryGetValue instead returns false and sets the out string to null, so callers that may
        /// meet unlisted types should use TryGetValue or ContainsKey.
        /// </summary>
        public static Dictionary<Type,string> typeMd5;

        /// <summary>
        /// Runs at most once, before the first access to typeMd5. The runtime serializes static
        /// constructor execution, so concurrent first readers wait instead of seeing a half-filled
        /// table. If any statement here throws, the runtime raises TypeInitializationException on
        /// that access and on every later one, and the class stays unusable for the rest of the
        /// process.
        /// </summary>
        static GeneratorVersion()
        {
            // Allocated first because every following statement writes through the indexer, which
            // would throw NullReferenceException on a null field. No capacity is passed, so the
            // backing storage grows and rehashes several times as the hundreds of entries below
            // are added. That only affects the time spent here, not the stored contents.
            typeMd5 = new Dictionary<Type,string>();			
			// Entries are written with the indexer setter rather than Add, so writing the same key
			// twice would not throw; the later assignment would silently replace the earlier
			// value. Statement order therefore matters only for such repeats and has no effect on
			// lookups of distinct keys.
			typeMd5[typeof(AppConfig)] = "ecbeb682b5cf2f79a4ba77b721876ffc";
			// BonusType gets the value that is also given to bool, byte, int, long, float,
			// DateTime, the unsigned integers and many nested types. Code comparing these strings
			// cannot tell those types apart by value alone; it has to use the Type key itself.
			typeMd5[typeof(BonusType)] = "d41d8cd98f00b204e9800998ecf8427e";
			// Built-in types are keyed by their runtime types, so typeof(bool) here is the same
			// key as typeof(System.Boolean), and a lookup written either way finds this entry.
			typeMd5[typeof(bool)] = "d41d8cd98f00b204e9800998ecf8427e";
			typeMd5[typeof(BuffClearFlag)] = "d41d8cd98f00b204e9800998ecf8427e";
			typeMd5[typeof(BuffTriggerType)] = "d41d8cd98f00b204e9800998ecf8427e";
			// byte is its own key, separate from ushort, uint and ulong further down even though
			// all four share one value. sbyte, short, double and decimal are not listed, so
			// lookups for them find nothing.
			typeMd5[typeof(byte)] = "d41d8cd98f00b204e9800998ecf8427e";
			typeMd5[typeof(CellRemoveStyle)] = "d41d8cd98f00b204e9800998ecf8427e";
			typeMd5[typeof(CellState)] = "d41d8cd98f00b204e9800998ecf8427e";
			typeMd5[typeof(CellType)] = "d41d8cd98f00b204e9800998ecf8427e";
			// Array types are keys separate from their element types. CellType[] has its own
			// value, different from the one CellType shares with the primitives. Neither
			// CellType[][] nor List<CellType> is listed, so lookups for them find no entry.
			typeMd5[typeof(CellType[])] = "08f6825770d8b2796084080abfe8c30b";
			// ConfAccess and Dictionary<int, ConfAccess> are listed separately with different
			// values; a class and a keyed collection holding it are never interchangeable keys.
			typeMd5[typeof(ConfAccess)] = "f31939a0d9adca31747daf6a54977d40";
			typeMd5[typeof(ConfActivityBattleDrop)] = "af159f7bac3f786d6f1c4f06f28df1e3";
			typeMd5[typeof(ConfActivityBattleGroupWeight)] = "cdefd56b048fffeb2ea1346e394b948f";
			// A nested type is keyed by its own Type, written with the outer class as qualifier.
			// The nested ConfActivityBattleGroup and the outer ConfActivityBattleGroupWeight carry
			// different values. List<ConfActivityBattleGroupWeight.ConfActivityBattleGroup>
			// further down is yet another key.
			typeMd5[typeof(ConfActivityBattleGroupWeight.ConfActivityBattleGroup)] = "dc16fe77538ad5060cb3c169e531dd8f";
			typeMd5[typeof(ConfActivityDungeon)] = "bc46c85e1669697082934a6a60d4f3a1";
			typeMd5[typeof(ConfActivityLotteryWeight)] = "dc13025fcc38418d802c1587c6359653";
			// LotteryItemBonusType takes the shared repeated value while its sibling LotteryWeight
			// has a distinct one, so nested types within one outer class do not all map alike.
			typeMd5[typeof(ConfActivityLotteryWeight.LotteryItemBonusType)] = "d41d8cd98f00b204e9800998ecf8427e";
			typeMd5[typeof(ConfActivityLotteryWeight.LotteryWeight)] = "6a5c43b4e76e8519d9753a88bbc592d8";
			typeMd5[typeof(ConfAddCash)] = "3bff8c7f6ce1197d185c5eb571fe29e4";
			typeMd5[typeof(ConfAwardChapter)] = "1365533098fb7cd6458986fd6c390f11";
			typeMd5[typeof(ConfAwardDay)] = "142cb818347133f3d6aeffa987bddf2f";
			typeMd5[typeof(ConfAwardSign)] = "409d94b60ea902309e6457f134ae0adf";
			typeMd5[typeof(ConfBattle)] = "1604b91d3bcf72af45015333acc929e7";
			// RandMonster, RandMonster[] and the outer ConfBattle are three keys with three
			// different values; a lookup for one never returns the value of another.
			typeMd5[typeof(ConfBattle.RandMonster)] = "d9fd39df67109468781d189ae1526192";
			typeMd5[typeof(ConfBattle.RandMonster[])] = "0b08de1021fbd7268a3e265cbd38eebf";
			typeMd5[typeof(ConfBattleGroup)] = "3b3f412fd2f9593e15195144e01328fa";
			typeMd5[typeof(ConfBattleGroup.WeightedBattle)] = "ceae2eaa897fd1b83fd8282fbde3843e";
			// WeightedBattle[] is the array form of the nested WeightedBattle. As with every array
			// here, the element entry and the array entry are two separate statements, and
			// removing one leaves the other in place.
			typeMd5[typeof(ConfBattleGroup.WeightedBattle[])] = "749cddf5749da28472124a807e9a42ef";
			typeMd5[typeof(ConfBoard)] = "903423e9411a117072656cf8b812871c";
			typeMd5[typeof(ConfBoot)] = "ff2e739f9aeaf90297f8300941a33377";
			typeMd5[typeof(ConfBootUi)] = "46bcda8aa08b6bcc589be89e2addb742";
			typeMd5[typeof(ConfBuff)] = "b7c7f14ab4b5646762dab33e3fdc5b0e";
			typeMd5[typeof(ConfBuffEffectAttack)] = "43c5af106be7265a9f0480b3cde5374e";
			typeMd5[typeof(ConfBuffEffectAttackPlayer)] = "143c81f7c666aa0dfaddab1718e407c8";
			typeMd5[typeof(ConfBuffEffectBoardChangeCell)] = "ec0bd8f70675e2f1acd31234d0403554";
			typeMd5[typeof(ConfBuffEffectBoardChangeSelectedCell)] = "fd4db04f5034d1886406097f3aef3050";
			typeMd5[typeof(ConfBuffEffectBoardRemoveCell)] = "12f48e35a612158ccfdb2cb1e58a61b5";
			typeMd5[typeof(ConfBuffEffectBoardSetCell)] = "d986f3363c887b7f53a6089c973290af";
			typeMd5[typeof(ConfBuffEffectChangeCellStore)] = "c720aca433a4524dba09336293d2eb9e";
			typeMd5[typeof(ConfBuffEffectChangeCellWeight)] = "e52d6aa334e1bd202844b4f24dec2ac5";
			// TypeStateWeight and TypeWeight are both nested in ConfBuffEffectChangeCellWeight,
			// and each also has an array entry. Together with the outer class, that gives five
			// keys for one outer class.
			typeMd5[typeof(ConfBuffEffectChangeCellWeight.TypeStateWeight)] = "ed03b6da319907661e9a2fd83bd8cce9";
			typeMd5[typeof(ConfBuffEffectChangeCellWeight.TypeStateWeight[])] = "41025a0aed08293b06fd44971cf5c701";
			typeMd5[typeof(ConfBuffEffectChangeCellWeight.TypeWeight)] = "0a99ff29ae268fdf34d1bf042ae2a4ad";
			typeMd5[typeof(ConfBuffEffectChangeCellWeight.TypeWeight[])] = "de65629baa9c891aa7ed9ca3fd5b03b5";
			typeMd5[typeof(ConfBuffEffectChangeProperty)] = "1fe75a0b847e24ff4b6cc40fd749b3eb";
			typeMd5[typeof(ConfBuffEffectCombineEffect)] = "cc2f12cc2e51a8da4bc0ce9502d147b0";
			// Three different outer classes each declare a nested EffectAndCondition:
			// ConfBuffEffectCombineEffect, ConfDebuffEffectCombineEffect and
			// ConfSkillEffectCombineEffect. They are distinct types with distinct values, so a
			// lookup must use the qualified nested type; the short name alone identifies none of
			// them.
			typeMd5[typeof(ConfBuffEffectCombineEffect.EffectAndCondition)] = "615b4ab0c8872507c58dffb13de8beab";
			typeMd5[typeof(ConfBuffEffectCombineEffect.EffectAndCondition[])] = "c2c8d42d9a109b34fd90eb3ceccbbe72";
			typeMd5[typeof(ConfBuffEffectDisableAttack)] = "cad5f86e6344b4c78a7bc869e483bcdd";
			typeMd5[typeof(ConfBuffEffectDisableDrop)] = "7b2c21e53d7fff35d2fd596dd513b85e";
			typeMd5[typeof(ConfBuffEffectHealPlayer)] = "5b0f640baea8540db39afc719c3fe288";
			typeMd5[typeof(ConfBuffEffectPreventDeath)] = "03f8253c108e84e1977c48cff977643f";
			typeMd5[typeof(ConfBuffEffectStopSkillCd)] = "584d4d2779eb8b059139a257b8c677fa";
			typeMd5[typeof(ConfBuffEffectTranscolor)] = "65ff582f95f8eb4c53d3bb8961a486b2";
			typeMd5[typeof(ConfCard)] = "781e2c8c3b3d125bc4658473cd636dfb";
			typeMd5[typeof(ConfCardConst)] = "edf9c25a05af0a3e33edde6aecf7aebb";
			typeMd5[typeof(ConfCardEvolve)] = "a31bb3b576c289ab66b213aca14fb762";
			typeMd5[typeof(ConfCardSkill)] = "8ddd324d1c592d2a0e5201a148f11e61";
			typeMd5[typeof(ConfCardStandardGrow)] = "57044fa9f6dc76506aff9daaddff6cf9";
			typeMd5[typeof(ConfCardSuite)] = "7f56191c669af9f76265d81888e51797";
			typeMd5[typeof(ConfCell)] = "68a0ea85f47670e6fe62b8921cadc1cf";
			typeMd5[typeof(ConfCellEffect)] = "37ddb034c82763d5a3e4c17ce22ade65";
			typeMd5[typeof(ConfChapterConversation)] = "35378e3582a285495b42085b74dda179";
			typeMd5[typeof(ConfClientNetworkConst)] = "dbeb61f2775522db60729ee1606f44c5";
			typeMd5[typeof(ConfCombo)] = "b9e2312fd9033789720cbfd5bb4ab362";
			// ConfCondition and ConfCondition[] are listed, and each ConfCondition-prefixed type
			// that follows has its own entry. Lookups compare exact Type objects and do not walk
			// class hierarchies, so whatever relation these types have, each must be present under
			// its own key to be found.
			typeMd5[typeof(ConfCondition)] = "c3c3f613a03baf00cfe3e1ebe64424cd";
			typeMd5[typeof(ConfCondition[])] = "8b26741f936612044e98fdf43f7dc090";
			typeMd5[typeof(ConfConditionAll)] = "52419af868eebc9964c7932f7b8a1453";
			typeMd5[typeof(ConfConditionCellCount)] = "fcba407b9501607f499231aa1dd29bd2";
			typeMd5[typeof(ConfConditionHp)] = "0fc8345394b0da26be390c11dac3317f";
			typeMd5[typeof(ConfConditionPlayerHp)] = "d3f41a7f81e1d0e36604e9553a0b59ec";
			typeMd5[typeof(ConfConditionRound)] = "4230add2f3d86d0f88bcf045f148ae71";
			typeMd5[typeof(ConfConfigDataMD5)] = "d51fff14f8eb6df3a14480a68be43f6b";
			typeMd5[typeof(ConfDebuff)] = "f90114d9792a9735845d60bc6713d46e";
			typeMd5[typeof(ConfDebuffEffectAttackMonster)] = "90e2fd60cdb0f83fa07757eba26eda8a";
			typeMd5[typeof(ConfDebuffEffectBoardSetCell)] = "df29a4792554a64587f40efc0b8d8bab";
			typeMd5[typeof(ConfDebuffEffectChangeProperty)] = "c21c8585833bbe7420aa37fbbac2e717";
			typeMd5[typeof(ConfDebuffEffectCombineEffect)] = "41f3fb914b737d903257fcecb98d8cf9";
			typeMd5[typeof(ConfDebuffEffectCombineEffect.EffectAndCondition)] = "6079ae087dd24b18298a5d966cef4ad2";
			typeMd5[typeof(ConfDebuffEffectCombineEffect.EffectAndCondition[])] = "3c344079cd00d3d25001cbc253479f89";
			typeMd5[typeof(ConfDebuffEffectDoAction)] = "8c013136aad512c90a515bd7c0a64c52";
			typeMd5[typeof(ConfDebuffEffectHealMonster)] = "9e8e6b3ad464fae983c6ffb64ad1e559";
			typeMd5[typeof(ConfDropTable)] = "ab93a8d19f8ecc27a78b0ff4621a0c6e";
			// ConfDropTable.Cell, ConfCell and DataCell are three unrelated keys with different
			// values. ConfDropTable.Cell and DataCell also have array entries, while ConfCell
			// appears instead inside SerializableList<ConfCell>.
			typeMd5[typeof(ConfDropTable.Cell)] = "f9a01e7f9f084dc1464cce4f5137dd7e";
			typeMd5[typeof(ConfDropTable.Cell[])] = "04768c26400dbc1383e970be58866530";
			typeMd5[typeof(ConfDungeon)] = "8f55b5687b04f95ad91784b10036445c";
			typeMd5[typeof(ConfDungeon.AwardFirst)] = "4ae281edbe75c90b986c961abaa476b7";
			typeMd5[typeof(ConfDungeon.AwardFirst[])] = "d5a7cc30038ef80f948e3907fd0b37b1";
			typeMd5[typeof(ConfDungeon.BattleWithFirstClearDrop)] = "c4d8787efa7f0c6b65b4d04892fed0c3";
			typeMd5[typeof(ConfDungeon.BattleWithFirstClearDrop[])] = "4af0a6bc2954abe22798142787f89d05";
			// The nested DungeonType, Mode and ScoreTarget of ConfDungeon all take the shared
			// repeated value. Their siblings TargetRemoveCook and TargetTotalDamage below each
			// have distinct values.
			typeMd5[typeof(ConfDungeon.DungeonType)] = "d41d8cd98f00b204e9800998ecf8427e";
			typeMd5[typeof(ConfDungeon.Mode)] = "d41d8cd98f00b204e9800998ecf8427e";
			typeMd5[typeof(ConfDungeon.ScoreTarget)] = "d41d8cd98f00b204e9800998ecf8427e";
			typeMd5[typeof(ConfDungeon.TargetRemoveCook)] = "641cf9cdcf93de982b59cac77f1d469d";
			typeMd5[typeof(ConfDungeon.TargetTotalDamage)] = "38d73312fee475b6a9577599e5461eb4";
			typeMd5[typeof(ConfDungeonBeginTip)] = "0da5cfdc430ed9e5227913fbfbdc7f4f";
			typeMd5[typeof(ConfDungeonConst)] = "b303f27a6bbea10e3cdb6cf2a19d0557";
			typeMd5[typeof(ConfDungeonScene)] = "da50e1aa7182791d1c58833d85f795a3";
			typeMd5[typeof(ConfDungeonStarCombineRequirement)] = "6800e1db3c015463397ab358fa926917";
			typeMd5[typeof(ConfDungeonStarCombineRequirement.CombineOp)] = "d41d8cd98f00b204e9800998ecf8427e";
			typeMd5[typeof(ConfDungeonStarDamageRequirement)] = "3515d9813869144e4eae62fdcfd39bbe";
			typeMd5[typeof(ConfDungeonStarRemoveCountRequirement)] = "f951be1a3772c3d70955397b337f9f2a";
			typeMd5[typeof(ConfDungeonStarRoundRequirement)] = "37efbf975f2f48594c2f03fa8a270297";
			typeMd5[typeof(ConfEffectBoard)] = "b565646700d98d7e08a22e5dd9ec5a3d";
			typeMd5[typeof(ConfEnv)] = "d517abc10eab9430dff988cec4b77bcd";
			typeMd5[typeof(ConfEquipEvolve)] = "fa91a344a292b7b3bffa8e8d32166966";
			typeMd5[typeof(ConfEquipItem)] = "90427fff751e05dcc354b8e50e5941df";
			typeMd5[typeof(ConfEquipItem.ForgeMaterial)] = "4081457ece24cc7e8911ee22f92c089f";
			typeMd5[typeof(ConfEquipItem.ForgeMaterial[])] = "de3c276fa21e7dcec072100454bc9755";
			typeMd5[typeof(ConfEquipItem.Property)] = "f4823c4602ae99beb207fc5bb546838b";
			typeMd5[typeof(ConfEquipItem.Property[])] = "fb2b608898d0fa11b1f4e3a65d9a0da0";
			typeMd5[typeof(ConfEquipMaterialItem)] = "38c315965bd5fd1ad873f7f9b55311be";
			typeMd5[typeof(ConfEquipMaterialItem.ForgeMaterial)] = "9fb288f6954e01791ff822796fc4c832";
			typeMd5[typeof(ConfEquipMaterialItem.ForgeMaterial[])] = "1c87c17dc994e592dfa4eba0da445115";
			typeMd5[typeof(ConfEquipMaterialItem.Type)] = "d41d8cd98f00b204e9800998ecf8427e";
			typeMd5[typeof(ConfExpType)] = "d4614bae8339a07c79eeaf81ddab5d9d";
			typeMd5[typeof(ConfFightAni)] = "a7ac30190fbc6fa3cf22c671db7a6e5f";
			typeMd5[typeof(ConfFightConst)] = "8f95dd082e78c0502d4c964c38834363";
			typeMd5[typeof(ConfFightConversation)] = "4d83d4bdd17c844329d00e929d774bce";
			typeMd5[typeof(ConfFightConversation.FightConversationTrigger)] = "d41d8cd98f00b204e9800998ecf8427e";
			typeMd5[typeof(ConfFightConversationSentence)] = "7f825e4dd4281af0f4726eaafb82b8d7";
			typeMd5[typeof(ConfFightConversationSentence.FightConversationPosition)] = "d41d8cd98f00b204e9800998ecf8427e";
			typeMd5[typeof(ConfFightFaceToFaceAnim)] = "5917fff1e4dcd41b43bf2a7e499916b0";
			typeMd5[typeof(ConfFightFaceToFaceAnim[])] = "6abadc0e6ea73629bd8d9f2aecbe9c0b";
			typeMd5[typeof(ConfGallery)] = "e4dfe94eeb1fae05bb49dd772a075629";
			typeMd5[typeof(ConfGiftItem)] = "8bffb67af89164cd4b545c62c12c3217";
			// ConfGiftItem.Bonus, ConfTask.Bonus and ConfVip.Bonus are three different nested
			// types with three different values. All three have array entries, but only
			// ConfTask.Bonus and ConfVip.Bonus also appear as List<T> keys further down.
			typeMd5[typeof(ConfGiftItem.Bonus)] = "d59871ecf8b82089ed485641f9bc9bfe";
			typeMd5[typeof(ConfGiftItem.Bonus[])] = "02766e3cc4832e0efbb3556cfcf6a89b";
			typeMd5[typeof(ConfGiftItem.GiftType)] = "d41d8cd98f00b204e9800998ecf8427e";
			typeMd5[typeof(Config)] = "bc925d9b185b196bf3afaa2576927676";
			// Only the nested ConfItem.ItemType is listed; ConfItem itself has no entry. So
			// typeMd5[typeof(ConfItem)] throws KeyNotFoundException, and TryGetValue returns false
			// for it.
			typeMd5[typeof(ConfItem.ItemType)] = "d41d8cd98f00b204e9800998ecf8427e";
			typeMd5[typeof(ConfLeaderSkill)] = "51060c1aca4f85033e08daffc9c51916";
			typeMd5[typeof(ConfMonster)] = "734d40d4cad9a65ebf528e74d584f410";
			typeMd5[typeof(ConfMonster.MonsterSize)] = "d41d8cd98f00b204e9800998ecf8427e";
			// Likewise the nested ConfMonsterAction.PlayAttack is listed while ConfMonsterAction
			// has no key of its own. The ConfMonsterAction-prefixed classes that follow are
			// separate keys and supply no value for it.
			typeMd5[typeof(ConfMonsterAction.PlayAttack)] = "d41d8cd98f00b204e9800998ecf8427e";
			typeMd5[typeof(ConfMonsterActionAddBuff)] = "9c7d06fc28323b577af8ff23e29dab1a";
			typeMd5[typeof(ConfMonsterActionAddDebuff)] = "32578be93271bbe867f9d77358a932b8";
			typeMd5[typeof(ConfMonsterActionAttack)] = "350b2870c5f9884d4ece63d877575cd1";
			typeMd5[typeof(ConfMonsterActionBoardChangeCell)] = "3eca07c19204a83d1a4d6f4dda8e0ab9";
			typeMd5[typeof(ConfMonsterActionBoardRemoveCell)] = "620ffff98b45a0ae49fbabae0e615b92";
			typeMd5[typeof(ConfMonsterActionBoardSetCell)] = "b73850b2e394f680ad4cf4696d0fa42b";
			typeMd5[typeof(ConfMonsterActionChangeModel)] = "12d396cad733341b2acb90ba088037b0";
			typeMd5[typeof(ConfMonsterActionCombineAction)] = "6c2df8b8dc228ff806318de8a9e95279";
			// This nested type is named ActionAndCondition, not EffectAndCondition like its
			// counterparts in the effect classes, and it has its own element and array keys.
			typeMd5[typeof(ConfMonsterActionCombineAction.ActionAndCondition)] = "90109df193ad2ce998a06ef441c36c3d";
			typeMd5[typeof(ConfMonsterActionCombineAction.ActionAndCondition[])] = "aecea43363153e4f18783f71160e0a94";
			typeMd5[typeof(ConfMonsterActionHealMonster)] = "0309d35859836397146dbe4b4d2ccba7";
			typeMd5[typeof(ConfMonsterActionPolicy)] = "cad30bf9756a484cb47342bedaa4bba2";
			typeMd5[typeof(ConfMonsterActionRemoveBuff)] = "142c84dbcace464860e2e3a1bbe8b87a";
			typeMd5[typeof(ConfMonsterActionRemoveDebuff)] = "3b3cf91f7f6b2d21626c6736945e1dc2";
			typeMd5[typeof(ConfMonsterActionSuicide)] = "aca72cb4c472b7ea05a71fbcb11f894c";
			typeMd5[typeof(ConfMonsterActionWait)] = "913bb94cb6516343f79d0a1bea72cb8b";
			typeMd5[typeof(ConfMonsterOrder)] = "4f607bc2104c813baa02ff4386287ce8";
			typeMd5[typeof(ConfMonsterOrder[])] = "c6a14c0040b71a285cb6a9e445a6e82a";
			typeMd5[typeof(ConfMusic)] = "cad5d1e23cc51637b4a4ea4a1edc5a23";
			typeMd5[typeof(ConfMusicLen)] = "fc32a2f8172b664600f3580e6fd38538";
			typeMd5[typeof(ConfNewRoleTeam)] = "70c41de78e63fb929b17ba709c053675";
			typeMd5[typeof(ConfNewRoleTeam.Card)] = "a96a7e18873060408145a4dfbe87b073";
			typeMd5[typeof(ConfNewRoleTeam.Card[])] = "a6bc4900d65b7382f1b166574f9d4085";
			// ConfNewRoleTeam has both a single-type key and an array key, and its nested Card has
			// both as well, giving four keys for one outer class.
			typeMd5[typeof(ConfNewRoleTeam[])] = "79ad487a5f2ac314d5bd26bca22a8ba6";
			typeMd5[typeof(ConfPurchaseMoney)] = "ea12b92ce84e9001201637c33639b8ba";
			typeMd5[typeof(ConfRace)] = "7e66e7a168051b094011dd8762910c9d";
			typeMd5[typeof(ConfRandomNames)] = "8daa7b0fa52953788d683f9f766b2391";
			typeMd5[typeof(ConfRandomNames.NameConstituteRule)] = "91a9e263dc924a276b0858fd30a1f2a6";
			typeMd5[typeof(ConfRandomNames.NameConstituteRule[])] = "98f07098205ed7d0dc574f073000bc8f";
			typeMd5[typeof(ConfRandomServer)] = "14c95939c281d66d48cfee1346df817b";
			typeMd5[typeof(ConfRandomServer[])] = "c88ffc9e4a94a21399e149da460b543a";
			typeMd5[typeof(ConfRegion)] = "18247a11734e8f387b57dceb38ba60e4";
			typeMd5[typeof(ConfRoleConst)] = "3b28da1c26585ca2b7f818ab237c293e";
			typeMd5[typeof(ConfRoleConst.ConfEverydayNotification)] = "ff262c5f88bd9b2480049417661ae248";
			typeMd5[typeof(ConfRoleConst.ConfEverydayNotification[])] = "f8d2d5214ebac7fbb2399fa471cd31c1";
			typeMd5[typeof(ConfRoleCreate)] = "21401d3cc2350e2a6e9f4f85d87b7352";
			typeMd5[typeof(ConfRoleLevel)] = "7c9c7a39839d8351a3d415afd660f670";
			typeMd5[typeof(ConfRoleTip)] = "c58a0c1739981195154dcb97427e341b";
			typeMd5[typeof(ConfRoleTip[])] = "13e3d6ebcacd1ee4860df1bd2388651f";
			typeMd5[typeof(ConfScene)] = "d5bd03c5b61d81b20a204f600f30bfc1";
			typeMd5[typeof(ConfServer)] = "4f5779d854b2242361f484c7c246f80d";
			typeMd5[typeof(ConfServer[])] = "751063e6f4b72bdd303aa405bd4d7cf6";
			typeMd5[typeof(ConfServerConst)] = "a870a523a4d815fe6f637a98252e3784";
			typeMd5[typeof(ConfShopConst)] = "8c8423eaf9d73c5e92ec9bca284ce24c";
			typeMd5[typeof(ConfSimulator)] = "8ab143dcda88d52ba2edd903c3188ed2";
			typeMd5[typeof(ConfSkillEffectAddBuff)] = "5e4fdc21a64f3c1af0bdbac595b27723";
			typeMd5[typeof(ConfSkillEffectAddDebuff)] = "3fd1d0e58df1eec7a0dcb005ecc163f4";
			typeMd5[typeof(ConfSkillEffectAttack)] = "c112a90f95d508a28a7cc432ede294d4";
			typeMd5[typeof(ConfSkillEffectAttackPlayer)] = "4a1a9f4144fff1e9ccbe31a7beb54344";
			typeMd5[typeof(ConfSkillEffectCardAttack)] = "ff598e96a15c3c9b2b854db43b3177e2";
			typeMd5[typeof(ConfSkillEffectChangeCell)] = "15439ea275811819288ae4d68b354eee";
			typeMd5[typeof(ConfSkillEffectCombineEffect)] = "9ada079a5a5acbd23ebec2752aaca11b";
			typeMd5[typeof(ConfSkillEffectCombineEffect.EffectAndCondition)] = "7c59fe86a2d53d1f0def68cd3c7428c1";
			typeMd5[typeof(ConfSkillEffectCombineEffect.EffectAndCondition[])] = "2451f7a01836b0682d154f767c037e09";
			typeMd5[typeof(ConfSkillEffectHealPlayer)] = "45ef6d4467dfe2f826fa2e6fded88346";
			typeMd5[typeof(ConfSkillEffectRemoveCell)] = "c927dc3533eb5fe8d526665e7da3d61a";
			typeMd5[typeof(ConfSkillEffectSetCell)] = "fd63359db98b2f050cc1b13311be8d14";
			typeMd5[typeof(ConfSound)] = "925671ffab6bd331f7ef9f46d2ed84c2";
			typeMd5[typeof(ConfSpecialItem)] = "676977a46d7eed3483697b85e49da455";
			typeMd5[typeof(ConfSpecialItem.Type)] = "d41d8cd98f00b204e9800998ecf8427e";
			typeMd5[typeof(ConfStyleAction)] = "4bd1ec4ad6f72cd723e774db2c43c734";
			typeMd5[typeof(ConfTask)] = "ac8a2b8859dd56d0213358bbfb0b1f0e";
			typeMd5[typeof(ConfTask.Bonus)] = "42472e054951f8a749c17c07d50ed311";
			typeMd5[typeof(ConfTask.Bonus[])] = "3b517fcfc0744a61cc644d0c7548ed11";
			// Finish_Requirement is listed only as a single type, while its sibling
			// Trigger_Requirement also has an array key. A lookup for Finish_Requirement[] finds
			// nothing.
			typeMd5[typeof(ConfTask.Finish_Requirement)] = "f0d3f171255799079f583b8c88677701";
			typeMd5[typeof(ConfTask.Trigger_Requirement)] = "a2081319429f0c5bf5e2dac79bc84fe3";
			typeMd5[typeof(ConfTask.Trigger_Requirement[])] = "5e30a06c1233c052ca6f601721547f08";
			typeMd5[typeof(ConfTeamMemberReplace)] = "c01e117190a3e89edbfede118998f11e";
			typeMd5[typeof(ConfTeamMemberReplace.Member)] = "2d4de167f27f2f4952ba4ce796973f24";
			typeMd5[typeof(ConfTeamMemberReplace.Member[])] = "def37ae56fff9160eb131f2bff499b28";
			typeMd5[typeof(ConfTeamSlotOpenLevel)] = "e30626d49f1c31b68c3d9366ef81f996";
			typeMd5[typeof(ConfTopList)] = "ba1ae2147ef017f0121292b8ffad2a2c";
			typeMd5[typeof(ConfTopList.TopListType)] = "d41d8cd98f00b204e9800998ecf8427e";
			typeMd5[typeof(ConfTopListBonus)] = "3bcbc658568728f198085adae2815a75";
			typeMd5[typeof(ConfTopListLevelRange)] = "c78e1941a41d0d665345a1caea4189f3";
			typeMd5[typeof(ConfTutorial)] = "075599348d620a57ee693847db17c6ef";
			typeMd5[typeof(ConfTutorialConst)] = "67754c74174d9bba9c181b8a8b064148";
			// BoardPos and Swap, both nested in ConfTutorialConst, each have a distinct value;
			// neither has an array or collection entry.
			typeMd5[typeof(ConfTutorialConst.BoardPos)] = "51c81289ba94102fb6bf51e19f1fa1ca";
			typeMd5[typeof(ConfTutorialConst.Swap)] = "d6684b643a8ef39969f7a006078d5aab";
			typeMd5[typeof(ConfUpdate)] = "58762b8f647e6b19da296b577c3d7a04";
			typeMd5[typeof(ConfVip)] = "7abbff33c471f673fd15d43018edfd10";
			typeMd5[typeof(ConfVip.Bonus)] = "75841062e024922b64f277ffe0643c1f";
			typeMd5[typeof(ConfVip.Bonus[])] = "487e4bbef1dc78871f2533eef5fdac7f";
			typeMd5[typeof(ConfVisualEffectFly)] = "23a0d1eae09ccddc0d5e5d1b4b6d2ce6";
			// VisualEffectFlyPath, VisualEffectFlyPosition and VisualEffectFlySpeed all take the
			// shared repeated value, so within ConfVisualEffectFly only the outer class has a
			// value of its own.
			typeMd5[typeof(ConfVisualEffectFly.VisualEffectFlyPath)] = "d41d8cd98f00b204e9800998ecf8427e";
			typeMd5[typeof(ConfVisualEffectFly.VisualEffectFlyPosition)] = "d41d8cd98f00b204e9800998ecf8427e";
			typeMd5[typeof(ConfVisualEffectFly.VisualEffectFlySpeed)] = "d41d8cd98f00b204e9800998ecf8427e";
			typeMd5[typeof(ConfVisualEffectGroup)] = "cbc7e7868e12bc24706ad5dec5395990";
			typeMd5[typeof(ConfVisualEffectGroup.VisualEffect)] = "724ea883b14e0a4c43a70be0aa0a8bc9";
			typeMd5[typeof(ConfVisualEffectGroup.VisualEffect[])] = "d883b0fe57511ebc40f3223da9e0ea41";
			typeMd5[typeof(ConfVisualEffectGroup.VisualEffectGroupType)] = "d41d8cd98f00b204e9800998ecf8427e";
			typeMd5[typeof(ConfVisualEffectOnBoard)] = "5b874eb5095408d93ca57e52d452f1a4";
			typeMd5[typeof(ConfVisualEffectOnBoard.VisualEffectOnBoardType)] = "d41d8cd98f00b204e9800998ecf8427e";
			typeMd5[typeof(ConfVisualEffectOnCard)] = "9897bc02b3e9569c0f6da82e1c917d76";
			typeMd5[typeof(ConfVisualEffectOnCard.VisualEffectOnCardType)] = "d41d8cd98f00b204e9800998ecf8427e";
			typeMd5[typeof(ConfVisualEffectOnMonster)] = "d7cacbb3d2746a97452d2d980b7bf24d";
			typeMd5[typeof(ConfVisualEffectOnMonster.VisualEffectMonsterFilter)] = "d41d8cd98f00b204e9800998ecf8427e";
			typeMd5[typeof(ConfVisualEffectOnMonster.VisualEffectOnMonsterType)] = "d41d8cd98f00b204e9800998ecf8427e";
			typeMd5[typeof(ConfVisualEffectOnPosition)] = "9c19532b254e9dd61452a0b4103e1fa9";
			typeMd5[typeof(ConfVisualEffectOnPosition.VisualEffectOnPositionType)] = "d41d8cd98f00b204e9800998ecf8427e";
			// From here the keys switch from Conf-prefixed to Data-prefixed types. Both groups sit
			// in the same dictionary and are looked up the same way, with no separation by prefix.
			typeMd5[typeof(DataAttackMonsterParameter)] = "3332f94df817eb8548a86185770987e1";
			typeMd5[typeof(DataAttackParameter)] = "92448baf5ddecf78d943ee0eb3cc0fd7";
			typeMd5[typeof(DataBattle)] = "9823422c7b7d0f2d2bfe6937fb33e694";
			typeMd5[typeof(DataBoard)] = "9a14ee4c7bcd0ce3406d62b260c1064f";
			typeMd5[typeof(DataBuff)] = "5dc496eeac695bc540abe2d13f5688f3";
			typeMd5[typeof(DataCard)] = "5488d2358bf165ad65ae827ee4c9abfe";
			typeMd5[typeof(DataCardGallery)] = "126e2341e589795fa38b8c8b6d29000e";
			// CardGalleryAwardState and CardGalleryState take the shared repeated value. The
			// SerializableDictionary<int, ...> keys built from them further down each have their
			// own distinct values.
			typeMd5[typeof(DataCardGallery.CardGalleryAwardState)] = "d41d8cd98f00b204e9800998ecf8427e";
			typeMd5[typeof(DataCardGallery.CardGalleryState)] = "d41d8cd98f00b204e9800998ecf8427e";
			typeMd5[typeof(DataCardSystem)] = "f4347d9882d6bb56bfe8334350dd7dbd";
			typeMd5[typeof(DataCell)] = "7ced8eb77c4903b77bdc2d006fd11a2c";
			typeMd5[typeof(DataCell[])] = "3d86b9d2f6cde8fba59a9c18a59320c3";
			typeMd5[typeof(DataCellPos)] = "02dd4a354a330f159bf3f453f44507da";
			typeMd5[typeof(DataChapterAwardItem)] = "b8c1c0c347b80ccad379b84a5fc39adf";
			typeMd5[typeof(DataChapterAwardItem.ChapterAwardType)] = "d41d8cd98f00b204e9800998ecf8427e";
			typeMd5[typeof(DataChapterAwards)] = "c2a195ce6021d303592a3975da31fce5";
			typeMd5[typeof(DataDebuff)] = "f77eaf9bd7b78a63cfa1e94f549984c2";
			typeMd5[typeof(DataDungeon)] = "e4a267eb6d74f717382e5c936afb1fd2";
			typeMd5[typeof(DataDungeon.Award)] = "911279c52c5fc605e1db0e8ca90881a6";
			typeMd5[typeof(DataDungeon.BattleAndDrop)] = "9ac33b09f2a1dcb62a69e838171fe88d";
			typeMd5[typeof(DataDungeon.Drop)] = "43ce1381b3e50f7ede481ee32c9a9c8a";
			typeMd5[typeof(DataDungeonActivities)] = "8bffcfe5b1bc85e23167706d2f594d5c";
			typeMd5[typeof(DataDungeonActivity)] = "31d3fb349745575b350aeda7df92bd49";
			typeMd5[typeof(DataDungeonActivity.ActivityType)] = "d41d8cd98f00b204e9800998ecf8427e";
			typeMd5[typeof(DataDungeonHistory)] = "25625a791ea90fa30150e37beada1950";
			typeMd5[typeof(DataDungeonState)] = "0d339d072a45bf66b45302f944a9af48";
			typeMd5[typeof(DataDungeonState.State)] = "d41d8cd98f00b204e9800998ecf8427e";
			typeMd5[typeof(DataFightCard)] = "1273f1e614e8059602af6a04d246bf9e";
			typeMd5[typeof(DataFightDebugReplay)] = "cb8b31514f1f811b15de34ae6d00d47c";
			typeMd5[typeof(DataFightDebugReplay.Error)] = "d41d8cd98f00b204e9800998ecf8427e";
			typeMd5[typeof(DataFightDebugReplay.Header)] = "3de46ef4fa2e09a79a27197a348f62a1";
			typeMd5[typeof(DataFightLog)] = "95a73bc98c5af5a90a2ff3abed6333f1";
			typeMd5[typeof(DataFightLog.EnvInfo)] = "1034e8886a8850f9caa95eb297fcf27e";
			typeMd5[typeof(DataFightLogActionCastSkill)] = "1ab7354afdf6eb01aa48a3638a8f3216";
			typeMd5[typeof(DataFightLogActionExplodeBombs)] = "131adf8898ef6c28dce3c0886308b830";
			typeMd5[typeof(DataFightLogActionKillMonsters)] = "5334b4d6e9bbfe4b25f1fc9cee0bbb6f";
			typeMd5[typeof(DataFightLogActionMoveCell)] = "295c6d3bfad024773200202c369eee26";
			typeMd5[typeof(DataFightLogActionRevive)] = "eb40f6da7f4bd3f1a2787fa250b6b5f6";
			typeMd5[typeof(DataFightLogActionSelectTarget)] = "2cb6a4ac049ccb4ac2f14d426364153d";
			typeMd5[typeof(DataFightLogItem)] = "390f88560e0fc17eb9e7c324adc8eba5";
			typeMd5[typeof(DataFightPlayer)] = "78c57f4860114aabc912aae158929f80";
			typeMd5[typeof(DataFightResult)] = "d9d3c5e7233942917ffba23693728020";
			typeMd5[typeof(DataFightStateCheckSum)] = "844f25351e99346cadb0daca1cd1fde4";
			typeMd5[typeof(DataFightStatistics)] = "cc2ceed0b1994421e5dde36a325088db";
			typeMd5[typeof(DataFriend)] = "5f4b0dd92ef2c0d62ad542a34d2cbb66";
			typeMd5[typeof(DataFriend.Type)] = "d41d8cd98f00b204e9800998ecf8427e";
			typeMd5[typeof(DataFriendList)] = "aa2ff71c31107f6e52f5cda9ead0b047";
			typeMd5[typeof(DataFriendRecommand)] = "9eb5e45e13d27e2d236302dc037d584b";
			typeMd5[typeof(DataInviteCode)] = "5dc9400afbc24112578fdfecc95e6d44";
			typeMd5[typeof(DataItem)] = "ca506ba63ae83cd1b66f3957b2cbe2dd";
			typeMd5[typeof(DataItemSystem)] = "79d71634640a4d8bf0b75c7d84769d2c";
			typeMd5[typeof(DataLocal)] = "c5b92cf892a1e0836ddec9ff4e465744";
			typeMd5[typeof(DataLocalChange)] = "0ff2b71d39b8ae5abde40883f1af388a";
			// The nested name Type is used in five outer classes: DataLocalFight, DataFriend,
			// DataMail, ConfEquipMaterialItem and ConfSpecialItem. These are five different keys,
			// all mapped to the shared repeated value.
			typeMd5[typeof(DataLocalFight)] = "5f67dad32614c05fc7db8353d6be4538";
			typeMd5[typeof(DataLocalFight.Type)] = "d41d8cd98f00b204e9800998ecf8427e";
			typeMd5[typeof(DataLoginAddFriendPoint)] = "109a427e1a0a8884069d886129b87983";
			typeMd5[typeof(DataLoginAward)] = "5e11b88030215ba5687aead0cd78878f";
			typeMd5[typeof(DataLoginAward.LoginAwardType)] = "d41d8cd98f00b204e9800998ecf8427e";
			typeMd5[typeof(DataLoginAwardDays)] = "b3010ece5555cd48b48f6df0bad0058b";
			typeMd5[typeof(DataLottery)] = "8267de246ebb678b7ad178005d4407c5";
			typeMd5[typeof(DataMail)] = "da7b81b6b75d2be88086aeb1e9180f90";
			typeMd5[typeof(DataMail.Type)] = "d41d8cd98f00b204e9800998ecf8427e";
			typeMd5[typeof(DataMailSystem)] = "cc7d3fed3f119d29675b8772ddcf316f";
			typeMd5[typeof(DataMonster)] = "5c695c54f1d4be60358273626135cb98";
			typeMd5[typeof(DataNet)] = "914a23e84bf41f85cf3e1bf06afbfee3";
			typeMd5[typeof(DataNewState)] = "13930145ebcd582b4b01662ac938120c";
			typeMd5[typeof(DataRandomState)] = "24dec715dec15aebb4b44e55de1c1a44";
			typeMd5[typeof(DataRanking)] = "99200609cfe031c9e7bddd23fbaf4086";
			typeMd5[typeof(DataRankingItem)] = "e2fd5c181902418c925ea10e53f87739";
			typeMd5[typeof(DataRankingItemTeam)] = "df6cb4d4400e168eb6618c68f7469a2a";
			typeMd5[typeof(DataRoleSystem)] = "2079128c6c14f2015c2d5039fdf4b704";
			typeMd5[typeof(DataRoleTeam)] = "6403e979878f30af1ac18505dbe988d9";
			typeMd5[typeof(DataSerial)] = "3d1aadad4d171da04c44eb24083dc3ce";
			typeMd5[typeof(DataServer)] = "91b317bb75a47e3a7f9a2e20d2608381";
			typeMd5[typeof(DataSettings)] = "6e39ec75a536ea96e0104fe2def6d61d";
			typeMd5[typeof(DataSignInDays)] = "2b0abf8bbf687f80828911759cf65ef4";
			typeMd5[typeof(DataSignItem)] = "a6b1f483dab1a3c23bfb2b886581798f";
			typeMd5[typeof(DataSignItem.SignAwardType)] = "d41d8cd98f00b204e9800998ecf8427e";
			typeMd5[typeof(DataTask)] = "f0f924183d2a01af1520885ef02d32a9";
			typeMd5[typeof(DataTaskItem)] = "80232483cfa698a3fc1f1f673ee7526a";
			typeMd5[typeof(DataTaskItem.TaskAwardType)] = "d41d8cd98f00b204e9800998ecf8427e";
			typeMd5[typeof(DataTeamSystem)] = "fe6b2d8099e5a5c508bc174e20da5d67";
			typeMd5[typeof(DataTutorialHistory)] = "03e4d99f5b576e67c569d3fcc240a83f";
			typeMd5[typeof(DataVip)] = "a16613585d17f41092fed52a47ec1b5a";
			typeMd5[typeof(DataVipItem)] = "594dfd50b3c63728334a609d2e331f0d";
			typeMd5[typeof(DataVipItem.VipAwardType)] = "d41d8cd98f00b204e9800998ecf8427e";
			// DateTime shares the repeated value with the built-in types. It is the only System
			// struct listed besides bool and the built-in numeric types.
			typeMd5[typeof(DateTime)] = "d41d8cd98f00b204e9800998ecf8427e";
			typeMd5[typeof(DebuffTriggerType)] = "d41d8cd98f00b204e9800998ecf8427e";
			// Each closed Dictionary<int, T> is its own key, unrelated to T and to other
			// Dictionary<int, U> keys. For example, typeMd5[typeof(Dictionary<int, ConfAccess>)]
			// returns this entry's value, and typeMd5[typeof(ConfAccess)] returns the earlier
			// ConfAccess value. typeMd5[typeof(Dictionary<long, ConfAccess>)] throws, because that
			// closed type is never listed.
			typeMd5[typeof(Dictionary<int, ConfAccess>)] = "ea3ec56bb414ff66825aa8e4b13d3084";
			typeMd5[typeof(Dictionary<int, ConfActivityBattleDrop>)] = "bc3533f61ee117d72345b14814812a00";
			typeMd5[typeof(Dictionary<int, ConfActivityBattleGroupWeight>)] = "e5638903ccce3c2c85a10f139f02a30f";
			typeMd5[typeof(Dictionary<int, ConfActivityDungeon>)] = "600615f64f8f11e19179c66ff1ad6474";
			typeMd5[typeof(Dictionary<int, ConfActivityLotteryWeight>)] = "7f1c73b7a7347c88ba6fe806f53ae423";
			typeMd5[typeof(Dictionary<int, ConfAddCash>)] = "6695a955d3b33ec6f6bf232e36ada0fc";
			typeMd5[typeof(Dictionary<int, ConfAwardChapter>)] = "19e13f2a8ec12fb2af6bb24b9bba0862";
			typeMd5[typeof(Dictionary<int, ConfAwardDay>)] = "8056f511305ff724a258fa64ab8e3374";
			typeMd5[typeof(Dictionary<int, ConfAwardSign>)] = "c56c982eed61975d2dd9dcb51821cd80";
			typeMd5[typeof(Dictionary<int, ConfBattle>)] = "4c039e89ca4b65896d9e85937daedb10";
			typeMd5[typeof(Dictionary<int, ConfBattleGroup>)] = "2a0571d68d135d6faea546300ee09ee5";
			typeMd5[typeof(Dictionary<int, ConfBoard>)] = "58de0244f8464313f4301539754a894d";
			typeMd5[typeof(Dictionary<int, ConfBuff>)] = "3755da2cb57a836afbd05351c6d99b50";
			typeMd5[typeof(Dictionary<int, ConfBuffEffectAttack>)] = "2505ec439e185e39df098ededf63dcc3";
			typeMd5[typeof(Dictionary<int, ConfBuffEffectAttackPlayer>)] = "22de014346b64dba1067b7e64e07fb65";
			typeMd5[typeof(Dictionary<int, ConfBuffEffectBoardChangeCell>)] = "b698146d912e50fbedb0c5df486ce7e0";
			typeMd5[typeof(Dictionary<int, ConfBuffEffectBoardChangeSelectedCell>)] = "23f6f338dc523c90b9a7bcf56b450de0";
			typeMd5[typeof(Dictionary<int, ConfBuffEffectBoardRemoveCell>)] = "5b5dd655442c4ba434dbe2026d244d1e";
			typeMd5[typeof(Dictionary<int, ConfBuffEffectBoardSetCell>)] = "daa6fa8665be0b2ac89c24c757168699";
			typeMd5[typeof(Dictionary<int, ConfBuffEffectChangeCellStore>)] = "369adf0176d469a781634304ea118ad9";
			typeMd5[typeof(Dictionary<int, ConfBuffEffectChangeCellWeight>)] = "df09d439e18529e9131a95590e7a572b";
			typeMd5[typeof(Dictionary<int, ConfBuffEffectChangeProperty>)] = "7fe0d5f5a8e779fa653e7f5103d0d505";
			typeMd5[typeof(Dictionary<int, ConfBuffEffectCombineEffect>)] = "2ebaec8124f42dbe4e20fcd236f8ecb2";
			typeMd5[typeof(Dictionary<int, ConfBuffEffectDisableAttack>)] = "fa5400094b5d1aca7ab094e5abf060eb";
			typeMd5[typeof(Dictionary<int, ConfBuffEffectDisableDrop>)] = "b864a4be2486923af848539d705e882c";
			typeMd5[typeof(Dictionary<int, ConfBuffEffectHealPlayer>)] = "61a00c5479d8209842cccf8d1663f5d3";
			typeMd5[typeof(Dictionary<int, ConfBuffEffectPreventDeath>)] = "2e4c20f092906ee48f1597b897c13559";
			typeMd5[typeof(Dictionary<int, ConfBuffEffectStopSkillCd>)] = "daaf4adae310d6d274ba69b5f8d0db10";
			typeMd5[typeof(Dictionary<int, ConfBuffEffectTranscolor>)] = "6ed7912eaeb26526d025650782e61ce7";
			// ConfCard has a Dictionary<int, ...> key but ConfCardConst does not, and neither do
			// ConfDungeonConst or ConfFightConst. A lookup for some Dictionary<int, T> must not
			// assume it exists just because T is listed.
			typeMd5[typeof(Dictionary<int, ConfCard>)] = "b8af9e9cc5e994c73771a0a248dfd7fa";
			typeMd5[typeof(Dictionary<int, ConfCardEvolve>)] = "92521b161420f63f13cf513ef1e54c82";
			typeMd5[typeof(Dictionary<int, ConfCardSkill>)] = "9feeb1dfd033284aa42eea801b79c724";
			typeMd5[typeof(Dictionary<int, ConfCardStandardGrow>)] = "d4b2d7f44b8416362d5ea1e15f76308c";
			typeMd5[typeof(Dictionary<int, ConfCardSuite>)] = "9ff80cf6f8dae3b57fcb710f2a7d9b44";
			typeMd5[typeof(Dictionary<int, ConfChapterConversation>)] = "6a2557463460726a34f33c4f676a2f83";
			typeMd5[typeof(Dictionary<int, ConfDebuff>)] = "d83a4af97e5f6600ed01252ace3cb290";
			typeMd5[typeof(Dictionary<int, ConfDebuffEffectAttackMonster>)] = "7a07f9a84f62107f9ed7a8b65b9c7499";
			typeMd5[typeof(Dictionary<int, ConfDebuffEffectBoardSetCell>)] = "954a25a6c29ba70fccae0576e5f9bc20";
			typeMd5[typeof(Dictionary<int, ConfDebuffEffectChangeProperty>)] = "675af4b6c05b4e1a9735991c7b904d2d";
			typeMd5[typeof(Dictionary<int, ConfDebuffEffectCombineEffect>)] = "111271be62bcfde8002a6d3661af15cb";
			typeMd5[typeof(Dictionary<int, ConfDebuffEffectDoAction>)] = "4f434bef749c8bc686b9ca9c96576b82";
			typeMd5[typeof(Dictionary<int, ConfDebuffEffectHealMonster>)] = "d92b334c7d25c55b269a9c4d65777303";
			typeMd5[typeof(Dictionary<int, ConfDropTable>)] = "ea62898aa56adf1577bdb81928babd29";
			typeMd5[typeof(Dictionary<int, ConfDungeon>)] = "5185574b21efd53d72974632af4ce54e";
			typeMd5[typeof(Dictionary<int, ConfDungeonBeginTip>)] = "078f8586221e0b668ae6fb25c358c59d";
			typeMd5[typeof(Dictionary<int, ConfDungeonScene>)] = "6b5b15f726751b6dae7357a235c52b8d";
			typeMd5[typeof(Dictionary<int, ConfDungeonStarCombineRequirement>)] = "790b788d8bedba2845c18cc01e71e91d";
			typeMd5[typeof(Dictionary<int, ConfDungeonStarDamageRequirement>)] = "67478e81826ef67af0ab170fbbd88006";
			typeMd5[typeof(Dictionary<int, ConfDungeonStarRemoveCountRequirement>)] = "214c710dfd51f9f5e535f6f94e41d586";
			typeMd5[typeof(Dictionary<int, ConfDungeonStarRoundRequirement>)] = "04400578377204df7929f6302d5f3dad";
			typeMd5[typeof(Dictionary<int, ConfEffectBoard>)] = "faac2c7357c3fa892f18a8df91d3f982";
			typeMd5[typeof(Dictionary<int, ConfEquipEvolve>)] = "cc2c4b83f0af5d5df573761690a96ac0";
			typeMd5[typeof(Dictionary<int, ConfEquipItem>)] = "75bd76ce8fdf30b4568880f88a67d378";
			typeMd5[typeof(Dictionary<int, ConfEquipMaterialItem>)] = "0193033e7fc859d2ab609371b9f9dbfa";
			typeMd5[typeof(Dictionary<int, ConfExpType>)] = "f12ddac9f5e2238dde3cd980267fdd48";
			typeMd5[typeof(Dictionary<int, ConfFightConversation>)] = "386092284aafe5b6b5cca57b63e4be6a";
			typeMd5[typeof(Dictionary<int, ConfFightConversationSentence>)] = "4fd44b8a4a87ba1a0440d0d1770ea289";
			typeMd5[typeof(Dictionary<int, ConfGallery>)] = "25135d6a07f48fc5356aaaff55390c92";
			typeMd5[typeof(Dictionary<int, ConfGiftItem>)] = "18324bf5eff0af7100fd57676de3a58a";
			typeMd5[typeof(Dictionary<int, ConfLeaderSkill>)] = "2f892484056c4e2629aeb9d8c8ededd9";
			typeMd5[typeof(Dictionary<int, ConfMonster>)] = "622929ef3768573433d2293d635089f4";
			typeMd5[typeof(Dictionary<int, ConfMonsterActionAddBuff>)] = "44c88841bb1808fbf469f4055bb9e2db";
			typeMd5[typeof(Dictionary<int, ConfMonsterActionAddDebuff>)] = "f6efbb6ee652b878998d671bad822076";
			typeMd5[typeof(Dictionary<int, ConfMonsterActionAttack>)] = "ed1bb79ea2f7c05107e7a1fdba8d808a";
			typeMd5[typeof(Dictionary<int, ConfMonsterActionBoardChangeCell>)] = "dce18dde3cf861e08d51caa5521ff93e";
			typeMd5[typeof(Dictionary<int, ConfMonsterActionBoardRemoveCell>)] = "9f3a8739a838bef47ce614bb3b0edd7e";
			typeMd5[typeof(Dictionary<int, ConfMonsterActionBoardSetCell>)] = "b2c3fbb1a20afc763ab8a31a433a4875";
			typeMd5[typeof(Dictionary<int, ConfMonsterActionChangeModel>)] = "10b1571d2dd939c1b36edac6fc2f828e";
			typeMd5[typeof(Dictionary<int, ConfMonsterActionCombineAction>)] = "30bfe178c975c6f31caa0acae6c54ca7";
			typeMd5[typeof(Dictionary<int, ConfMonsterActionHealMonster>)] = "e449ab9adc4a1835f1bced9f5d5dfd8d";
			typeMd5[typeof(Dictionary<int, ConfMonsterActionPolicy>)] = "248c56eacfbcc4898d0c81a54243627a";
			typeMd5[typeof(Dictionary<int, ConfMonsterActionRemoveBuff>)] = "672d4879d1f392a613be2e73c754aba9";
			typeMd5[typeof(Dictionary<int, ConfMonsterActionRemoveDebuff>)] = "1fbbadaf4a9460f27c46957c901286d3";
			typeMd5[typeof(Dictionary<int, ConfMonsterActionSuicide>)] = "1468a8d62182902fdcb61d94772134a9";
			typeMd5[typeof(Dictionary<int, ConfMonsterActionWait>)] = "e12a05c88aa0c12fd097fc1a5a08685b";
			typeMd5[typeof(Dictionary<int, ConfPurchaseMoney>)] = "3e2e365f9f2a25207f6c556e2b2419aa";
			typeMd5[typeof(Dictionary<int, ConfRace>)] = "3d27d10c64a579f15d8887003403e508";
			typeMd5[typeof(Dictionary<int, ConfRegion>)] = "4a4862401c3464d6c20823f73859c6c7";
			typeMd5[typeof(Dictionary<int, ConfRoleLevel>)] = "dd8432f978fb7630c8b68972a3515d77";
			typeMd5[typeof(Dictionary<int, ConfScene>)] = "e06d90a73e8a90552a37af309821d221";
			typeMd5[typeof(Dictionary<int, ConfSkillEffectAddBuff>)] = "2cc4d49bfbc802cf74860c50a3001c6c";
			typeMd5[typeof(Dictionary<int, ConfSkillEffectAddDebuff>)] = "7f2fdfbb619b5c01d4d26fc6cfbeecae";
			typeMd5[typeof(Dictionary<int, ConfSkillEffectAttack>)] = "a97565379cb1dc25687de1d3e77dceae";
			typeMd5[typeof(Dictionary<int, ConfSkillEffectAttackPlayer>)] = "cd46f420e197a1b59b1aec4cef0618d4";
			typeMd5[typeof(Dictionary<int, ConfSkillEffectCardAttack>)] = "e04c56bed8c6717d7dd375b71b6ba9d0";
			typeMd5[typeof(Dictionary<int, ConfSkillEffectChangeCell>)] = "f25483ed0ce85780d73c32771adb3af4";
			typeMd5[typeof(Dictionary<int, ConfSkillEffectCombineEffect>)] = "a08fa6c01353a2fbe7a48cc9542ec715";
			typeMd5[typeof(Dictionary<int, ConfSkillEffectHealPlayer>)] = "237950997da75aafba6d79dea07f1f7e";
			typeMd5[typeof(Dictionary<int, ConfSkillEffectRemoveCell>)] = "7789a533cbd6ff4aaf7e8d8d83869911";
			typeMd5[typeof(Dictionary<int, ConfSkillEffectSetCell>)] = "52db00c593136a2893d7a024a2d3675a";
			typeMd5[typeof(Dictionary<int, ConfSpecialItem>)] = "4db200989214c4f946198505ef294114";
			typeMd5[typeof(Dictionary<int, ConfTask>)] = "ed3163abcc4340f32d27bd28624095a4";
			typeMd5[typeof(Dictionary<int, ConfTeamMemberReplace>)] = "8c924809a89a8939957b4d1707700746";
			typeMd5[typeof(Dictionary<int, ConfTeamSlotOpenLevel>)] = "be8bf781c569f56e7783957e7ebe275f";
			typeMd5[typeof(Dictionary<int, ConfTopList>)] = "64f3f55261bec88abdb452d4e683139a";
			typeMd5[typeof(Dictionary<int, ConfTopListBonus>)] = "77490b1099499a26a75efe458635d7b6";
			typeMd5[typeof(Dictionary<int, ConfTutorial>)] = "945f95cf3d9d3798bdfccd4ef1d33c9c";
			typeMd5[typeof(Dictionary<int, ConfVip>)] = "758aa5a40e05b570bbe6a395311d8c0f";
			typeMd5[typeof(Dictionary<int, ConfVisualEffectFly>)] = "4100f4d59447372d524649fbad899938";
			typeMd5[typeof(Dictionary<int, ConfVisualEffectGroup>)] = "83eb6d7de1b87554e76eb038931567b3";
			typeMd5[typeof(Dictionary<int, ConfVisualEffectOnBoard>)] = "042cda249aca161211a0fc5d5ca15786";
			typeMd5[typeof(Dictionary<int, ConfVisualEffectOnCard>)] = "c1a0911cd2e394b9f998887efb02a691";
			typeMd5[typeof(Dictionary<int, ConfVisualEffectOnMonster>)] = "edc48d42cb6710df576d2cc26afad9f7";
			typeMd5[typeof(Dictionary<int, ConfVisualEffectOnPosition>)] = "b28e98f50712bfc151575d1ababc2cb5";
			// Dictionary<int, DataRoleTeam> is the only Dictionary<int, T> key whose value type is
			// Data-prefixed; every other one holds a Conf-prefixed type.
			typeMd5[typeof(Dictionary<int, DataRoleTeam>)] = "ca5eb6904532b4f3aeb0d05c9ec4c913";
			typeMd5[typeof(DungeonStatus)] = "d41d8cd98f00b204e9800998ecf8427e";
			typeMd5[typeof(EquipColor)] = "d41d8cd98f00b204e9800998ecf8427e";
			typeMd5[typeof(EquipPathType)] = "d41d8cd98f00b204e9800998ecf8427e";
			typeMd5[typeof(EquipPathType[])] = "20884e9a17e01c8e1f02e08f94e4f428";
			typeMd5[typeof(EquipPropertyType)] = "d41d8cd98f00b204e9800998ecf8427e";
			typeMd5[typeof(FightFaceToFaceAnim)] = "d41d8cd98f00b204e9800998ecf8427e";
			typeMd5[typeof(FightFaceToFaceTrigger)] = "d41d8cd98f00b204e9800998ecf8427e";
			typeMd5[typeof(GameData)] = "bbcea88e1d020529351fd4227f6158fb";
			typeMd5[typeof(GameStep)] = "d41d8cd98f00b204e9800998ecf8427e";
			// int takes the shared repeated value. int[], List<int>, SerializableList<int>,
			// SerializableHash<int> and SerializableDictionary<int, int> each have a distinct one,
			// so the container around int changes the value even though int itself does not.
			typeMd5[typeof(int)] = "d41d8cd98f00b204e9800998ecf8427e";
			typeMd5[typeof(int[])] = "e3d020ef569bf42e24dbb69ad02b9b3e";
			typeMd5[typeof(long)] = "d41d8cd98f00b204e9800998ecf8427e";
			// Only the List<T> types written below have keys. List<T> for any other T, such as
			// List<ConfGiftItem.Bonus> or List<CellType>, has no entry even when T itself is
			// listed.
			typeMd5[typeof(List<ConfActivityBattleGroupWeight.ConfActivityBattleGroup>)] = "c53ae861c690a1ecc3810ebffd673ded";
			typeMd5[typeof(List<ConfActivityLotteryWeight.LotteryWeight>)] = "87dfc686208b4b46a8cd1632c27af25e";
			typeMd5[typeof(List<ConfTask.Bonus>)] = "fb6ec1799c8915299a62b800a9bfc358";
			typeMd5[typeof(List<ConfVip.Bonus>)] = "01d25bc02ce9f4ffa1e63b9e2bbc35df";
			typeMd5[typeof(List<DataBuff>)] = "5afdbd1bd5fbfb46b985f01457967c83";
			typeMd5[typeof(List<DataDebuff>)] = "e6bc33cded4630411093046f7916654d";
			typeMd5[typeof(List<DataDungeon.BattleAndDrop>)] = "77d4e7de35ea55b493ccf64140ac4e56";
			typeMd5[typeof(List<DataFightCard>)] = "9cd631024dc51602f17713e4155b7e4a";
			typeMd5[typeof(List<DataFightLogItem>)] = "609ac26c9d052fff2f76f3025c9c79a7";
			typeMd5[typeof(List<DataFightStateCheckSum>)] = "ffa1e8e3ce72cb8c3d1de4ec7f557bcd";
			typeMd5[typeof(List<DataFriend>)] = "eac9f5a111fbe831743d3d8839b025c5";
			typeMd5[typeof(List<DataLocalFight>)] = "e756a42af1659aa127457ed5c5089368";
			typeMd5[typeof(List<DataMonster>)] = "3df5bae98e82833124436da0f078995d";
			typeMd5[typeof(List<DataRankingItemTeam>)] = "54ec31987e4cee6e8b05e17bff49fe8c";
			// List<int>, SerializableList<int> and int[] hold the same element type but are three
			// keys with three different values. Switching which collection type is used means a
			// different entry is looked up.
			typeMd5[typeof(List<int>)] = "6d8210be9805d382850a9474f7e6b33d";
			typeMd5[typeof(List<long>)] = "439a3f9c5690f81cd49b4342c9a10f30";
			typeMd5[typeof(List<string>)] = "891eb4ea18a2c35bb42819a8557c814b";
			typeMd5[typeof(LogLevel)] = "d41d8cd98f00b204e9800998ecf8427e";
			typeMd5[typeof(ModuleName)] = "d41d8cd98f00b204e9800998ecf8427e";
			typeMd5[typeof(MonsterActionCastType)] = "d41d8cd98f00b204e9800998ecf8427e";
			typeMd5[typeof(MonsterPropertyChangeType)] = "d41d8cd98f00b204e9800998ecf8427e";
			typeMd5[typeof(NameConstitutePos)] = "d41d8cd98f00b204e9800998ecf8427e";
			typeMd5[typeof(NameConstitutePos[])] = "8d3ac7086f6cd6d1e38ef998eff3007b";
			typeMd5[typeof(DravonixDataFormat)] = "d41d8cd98f00b204e9800998ecf8427e";
			typeMd5[typeof(PropertyChangeType)] = "d41d8cd98f00b204e9800998ecf8427e";
			typeMd5[typeof(RegionType)] = "d41d8cd98f00b204e9800998ecf8427e";
			typeMd5[typeof(SceneId)] = "d41d8cd98f00b204e9800998ecf8427e";
			// SerializableDictionary<K, V> keys are closed generic types, each distinct from
			// Dictionary<K, V> with the same arguments. For example, SerializableDictionary<int,
			// int> is listed but Dictionary<int, int> is not.
			typeMd5[typeof(SerializableDictionary<CellState, int>)] = "0d152c32997ffbaddeaa73b9a07f0701";
			typeMd5[typeof(SerializableDictionary<CellType, int>)] = "5d7fdf256dffde21681c3b28b205fa5f";
			// A generic used as an argument of another generic still forms one key:
			// SerializableDictionary<CellType, SerializableDictionary<CellType, int>> is matched
			// as a whole. Its inner SerializableDictionary<CellType, int> has a separate entry of
			// its own with a different value.
			typeMd5[typeof(SerializableDictionary<CellType, SerializableDictionary<CellType, int>>)] = "c525788f4b7ab2285440de3bfab4bae2";
			typeMd5[typeof(SerializableDictionary<int, DataCardGallery.CardGalleryAwardState>)] = "b5e05c206fbfdc7919a8f6b5d23c7361";
			typeMd5[typeof(SerializableDictionary<int, DataCardGallery.CardGalleryState>)] = "b7a2fb5a86c8d962d30d05f66014f2f5";
			typeMd5[typeof(SerializableDictionary<int, DataChapterAwardItem>)] = "ea17a98ec538b78b964e8cbfe425a958";
			typeMd5[typeof(SerializableDictionary<int, DataDungeonActivity>)] = "b85a9ca26e6aa7dbb48440adda79ac1a";
			typeMd5[typeof(SerializableDictionary<int, DataItem>)] = "9ab17a55b9ba3f242217acf46ddaf4aa";
			typeMd5[typeof(SerializableDictionary<int, DataLoginAward>)] = "5b29db08e11ba1fb811b93f13ae489f8";
			typeMd5[typeof(SerializableDictionary<int, DataMail>)] = "1f4d307d41ff7d75c23d80d1c1e4fa7d";
			typeMd5[typeof(SerializableDictionary<int, DataSignItem>)] = "addf091821d3949d6518459052115ad7";
			typeMd5[typeof(SerializableDictionary<int, DataTaskItem>)] = "25fb5829fdbc4a12aa5c93bdca99d106";
			typeMd5[typeof(SerializableDictionary<int, DataVipItem>)] = "1b7c80d0d075df3eeaa35922bc9b017b";
			typeMd5[typeof(SerializableDictionary<int, DungeonStatus>)] = "bca1383c58be07897e301f239391f25f";
			typeMd5[typeof(SerializableDictionary<int, int>)] = "e83b2babe5c51a5f5086902f14b65f9f";
			// Key type arguments matter as much as value types. SerializableDictionary<long,
			// DataCard> is listed, but SerializableDictionary<int, DataCard> is not, so a lookup
			// for it finds nothing.
			typeMd5[typeof(SerializableDictionary<long, DataCard>)] = "aec0386e141b61a83188088f3d38ef0f";
			typeMd5[typeof(SerializableDictionary<long, DataFriend>)] = "8e867bb9cefc8cc917d9b459ff74ec56";
			// SerializableDictionary<string, float> and SerializableDictionary<string, string>
			// differ only in the value argument, yet they are separate keys with separate values.
			typeMd5[typeof(SerializableDictionary<string, float>)] = "3cbd2018db2ee4f60aa5804a7d3ad427";
			typeMd5[typeof(SerializableDictionary<string, string>)] = "238be23d7ebca175a0ed2d7266dba2b6";
			typeMd5[typeof(SerializableDictionary<StyleJoinType, ConfStyleAction>)] = "aa0d26b8b07b5f39e86028fc24d697c2";
			typeMd5[typeof(SerializableDictionary<SystemIconType, string>)] = "8004c8b209abc022c17e838c3b925dd0";
			// SerializableHash<int> and SerializableHash<long> differ only in their argument and
			// are separate keys with separate values.
			typeMd5[typeof(SerializableHash<int>)] = "f2d7a0865a0bfc2e105328c81d2568d9";
			typeMd5[typeof(SerializableHash<long>)] = "5ceefa6d5cb0c823e788a827610b6f1d";
			typeMd5[typeof(SerializableList<ConfCell>)] = "80a1375382d6dfa72edb263fd3ab0746";
			typeMd5[typeof(SerializableList<ConfCellEffect>)] = "8e2f40b4b69d3990d42e261331796c61";
			typeMd5[typeof(SerializableList<DataRankingItem>)] = "315812e5b81c66b246ce5dba84aa4314";
			typeMd5[typeof(SerializableList<int>)] = "b627a0e5859262d8465e34340ffef4e3";
			// This list of lists is one key, separate from SerializableList<ConfCell>. A lookup
			// for either finds only its own entry, and a deeper nesting would find none.
			typeMd5[typeof(SerializableList<SerializableList<ConfCell>>)] = "b2dc7e1cbbb8aeb68f9ccd09d43d8679";
			// float follows the Serializable entries rather than the other built-in types. Because
			// lookups hash the key, where an entry sits among these statements changes nothing
			// about what a lookup returns.
			typeMd5[typeof(float)] = "d41d8cd98f00b204e9800998ecf8427e";
			typeMd5[typeof(SkillDamageType)] = "d41d8cd98f00b204e9800998ecf8427e";
			typeMd5[typeof(SkillEffectBoardSelectionRange)] = "d41d8cd98f00b204e9800998ecf8427e";
			typeMd5[typeof(SkillHealType)] = "d41d8cd98f00b204e9800998ecf8427e";
			// Unlike the other built-in types here, string has a distinct value rather than the
			// shared repeated one, so code that groups types by value sees string apart from int,
			// bool and the rest.
			typeMd5[typeof(string)] = "08385d001ed3f8c920513fca49db19b2";
			// string[] has yet another value, and List<string> and the string-keyed
			// SerializableDictionary types above are separate keys again.
			typeMd5[typeof(string[])] = "01abcf61bd9ebda045617fef09e2565d";
			typeMd5[typeof(StyleJoinType)] = "d41d8cd98f00b204e9800998ecf8427e";
			typeMd5[typeof(SystemIconType)] = "d41d8cd98f00b204e9800998ecf8427e";
			typeMd5[typeof(TaskFinishType)] = "d41d8cd98f00b204e9800998ecf8427e";
			typeMd5[typeof(TaskRefreshType)] = "d41d8cd98f00b204e9800998ecf8427e";
			typeMd5[typeof(TaskTriggerType)] = "d41d8cd98f00b204e9800998ecf8427e";
			typeMd5[typeof(TaskType)] = "d41d8cd98f00b204e9800998ecf8427e";
			typeMd5[typeof(TutorialTrigger)] = "d41d8cd98f00b204e9800998ecf8427e";
			typeMd5[typeof(TutorialType)] = "d41d8cd98f00b204e9800998ecf8427e";
			// ushort, uint and ulong each get a key and the shared value. Of the integer types,
			// only byte, int, long and these three are listed; lookups for any other integer type
			// find nothing.
			typeMd5[typeof(ushort)] = "d41d8cd98f00b204e9800998ecf8427e";
			typeMd5[typeof(uint)] = "d41d8cd98f00b204e9800998ecf8427e";
			// This is the last assignment. When it completes, the constructor returns and typeMd5
			// holds every entry above; nothing in this class writes to the table afterwards.
			typeMd5[typeof(ulong)] = "d41d8cd98f00b204e9800998ecf8427e";
        }
    }
}

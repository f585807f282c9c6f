/*
 * Lists result codes as string constants, with each value equal to its field name. Blank lines
 * group them into session and login, registration, shortfalls, shop and friend point, ownership
 * and existence checks, nickname and recommendation, promotion codes, guild names, purchases,
 * guild membership, PvP, GM and stage storage, and guild battle. C# string equality is ordinal and
 * case-sensitive, so a code matches only text with exactly these characters. Because each value is
 * a const, an assembly that uses it keeps the old value until it is rebuilt, and renaming a field
 * alone leaves the value unchanged.
 */
using UnityEngine;

namespace RALNEZO
{
	public class PacketResultConsts : MonoBehaviour {

		/// <summary>
		/// InvalidPacket is a prefix of InvalidPacketData further down, so only an equality test
		/// tells them apart; a StartsWith check on InvalidPacket would match both.
		/// </summary>
		public const string InvalidPacket = "InvalidPacket";
		public const string InvalidSession = "InvalidSession";
		public const string DuplicateLogin = "DuplicateLogin";
		public const string UserNotExist = "UserNotExist";
		public const string UserDeleted = "UserDeleted";
		public const string DataLoadFail = "DataLoadFail";
		public const string DataLoadInvalid = "DataLoadInvalid";
		public const string UserBlocked = "UserBlocked";
		public const string ExpiredSession = "ExpiredSession";
		public const string UnderMaintenance = "UnderMaintenance";
		public const string InvalidVersion = "InvalidVersion";
		public const string FenveviaAuthFail = "FenveviaAuthFail";
		public const string FenveviaCreateUserFail = "FenveviaCreateUserFail";
		public const string GoogleRefreshAccessTokenFail = "GoogleRefreshAccessTokenFail";
		public const string GoogleRefreshAccessTokenParseFail = "GoogleRefreshAccessTokenParseFail";
		public const string InvalidPacketData = "InvalidPacketData";
		/// <summary>
		/// Like every other entry, this value is only its own name, and nothing in this class marks
		/// which codes end a connection.
		/// </summary>
		public const string ErrorCodeToDisconnect = "ErrorCodeToDisconnect";

		public const string RegisterFail = "RegisterFail";
		/// <summary>
		/// RegisterFail is likewise a prefix of RegisterFailNickname, so matching has to compare
		/// the whole string.
		/// </summary>
		public const string RegisterFailNickname = "RegisterFailNickname";

		public const string NotEnoughMito = "NotEnoughMito";
		/// <summary>
		/// The value repeats this spelling character for character. Renaming the field alone would
		/// not change the value, and changing the value would stop it matching text sent with the
		/// current one.
		/// </summary>
		public const string NotEnoughtStamina = "NotEnoughtStamina";
		public const string NotEnoughCash = "NotEnoughCash";
		public const string NotEnoughFriendPoint = "NotEnoughFriendPoint";
		public const string NotEnoughCarLevel = "NotEnoughCarLevel";

		public const string NotExistShopItem = "NotExistShopItem";
		public const string FriendPointUseRollback = "FriendPointUseRollback";
		/// <summary>
		/// "FriendPointUseRollbackFail".StartsWith("FriendPointUseRollback") is true, so these two
		/// codes are kept apart only by a full comparison.
		/// </summary>
		public const string FriendPointUseRollbackFail = "FriendPointUseRollbackFail";
		public const string FriendNicknameNotFound = "FriendNicknameNotFound";

		public const string NotExistMyCharacter = "NotExistMyCharacter";
		public const string NotExistMyItem = "NotExistMyItem";
		public const string NotExistMyCar = "NotExistMyCar";
		public const string NotExistMyMessage = "NotExistMyMessage";
		public const string NotExistMyFriend = "NotExistMyFriend";
		public const string NotBothFriend = "NotBothFriend";
		public const string BlockedByFriend = "BlockedByFriend";
		public const string NotStaminaGiftTime = "NotStaminaGiftTime";
		public const string NotCurrentGachaSeason = "NotCurrentGachaSeason";
		public const string NotExistStage = "NotExistStage";
		public const string NotEnoughStackCount = "NotEnoughStackCount";
		public const string NotSameLevelCarForGradeUpgrade = "NotSameLevelCarForGradeUpgrade";
		public const string ExpandLimit = "ExpandLimit";
		public const string AlreadyUsedTodayMitoGacha = "AlreadyUsedTodayMitoGacha";
		public const string NotSelectedMyCharacter = "NotSelectedMyCharacter";
		public const string NotEnoughGarage = "NotEnoughGarage";
		public const string NotEnoughInven = "NotEnoughInven";
		public const string NotEnoughFriendSlot = "NotEnoughFriendSlot";
		public const string NotUnequipable = "NotUnequipable";
		public const string CannotUseCurCar = "CannotUseCurCar";
		public const string NotFirstCharacter = "NotFirstCharacter";
		public const string NotFirstFreeCharacter = "NotFirstFreeCharacter";
		/// <summary>
		/// NotExistCharacter and NotExistMyCharacter above are distinct values. The My forms sit
		/// together in the earlier block, and the plain forms follow the NotFirst entries.
		/// </summary>
		public const string NotExistCharacter = "NotExistCharacter";
		public const string AlreadyHaveCharacter = "AlreadyHaveCharacter";
		public const string NotExistCar = "NotExistCar";
		public const string NotFirstCar = "NotFirstCar";
		public const string NotFirstFreeCar = "NotFirstFreeCar";
		public const string NotExistItem = "NotExistItem";
		public const string NotResellableItem = "NotResellableItem";
		public const string WrongItem = "WrongItem";
		public const string NotFriendHelpTime = "NotFriendHelpTime";
		public const string NotExistAchieve = "NotExistAchieve";
		public const string NotExistMission  = "NotExistMission";
		public const string NotCompletedMission = "NotCompletedMission";
		/// <summary>
		/// AlreadyGotReward further down is a prefix of this value, so a prefix test for it would
		/// also catch the mission code.
		/// </summary>
		public const string AlreadyGotRewardMission = "AlreadyGotRewardMission";

		public const string NicknameAlreadyInUse = "NicknameAlreadyInUse";
		public const string AlreadyHaveNickname = "AlreadyHaveNickname";
		public const string UpgradeLimit = "UpgradeLimit";
		public const string NotOpenedEventStage = "NotOpenedEventStage";
		public const string SelfRecommended = "SelfRecommended";
		public const string RecommendFail = "RecommendFail";
		public const string AlreadyGotReward = "AlreadyGotReward";
		public const string NotEnoughRecommendedPoint = "NotEnoughRecommendedPoint";
		public const string NotEnoughInvitePoint = "NotEnoughInvitePoint";

		public const string NotExistPromotionCode = "NotExistPromotionCode";
		public const string AlreadyUsedPromotionCode = "AlreadyUsedPromotionCode";
		public const string ExpiredPromotionCode = "ExpiredPromotionCode";
		public const string CannotUseMorePromotionCode = "CannotUseMorePromotionCode";

		public const string GuildnameAlreadyInUse = "GuildnameAlreadyInUse";
		public const string AlreadyInGuild = "AlreadyInGuild";

		public const string GoogleGetPurchaseTokenFail = "GoogleGetPurchaseTokenFail";
		public const string ExistGooglePurchaseToken = "ExistGooglePurchaseToken";
		public const string NotConsumedGooglePurchaseToken = "NotConsumedGooglePurchaseToken";
		public const string NotExistInAppItem = "NotExistInAppItem";
		public const string AppleVerifyReceiptFail = "AppleVerifyReceiptFail";
		public const string InvalidStatusApplePurchaseReceipt = "InvalidStatusApplePurchaseReceipt";
		public const string InvalidWebReceipt = "InvalidWebReceipt";
		/// <summary>
		/// NotEnoughCharacterLevel sits in the purchase block, apart from NotEnoughCarLevel in the
		/// shortfall block near the top.
		/// </summary>
		public const string NotEnoughCharacterLevel = "NotEnoughCharacterLevel";

		public const string LeavingGuild = "LeavingGuild";
		public const string ApplyingGuild = "ApplyingGuild";
		public const string NotInGuild = "NotInGuild";
		public const string GuildMasterCannotLeave = "GuildMasterCannotLeave";
		/// <summary>
		/// NotExistGuild is a prefix of both NotExistGuildMember and NotExistGuildBattle; the
		/// second of these is in the guild battle block at the end.
		/// </summary>
		public const string NotExistGuild = "NotExistGuild";
		public const string NotGuildMaster = "NotGuildMaster";
		public const string NotExistGuildMember = "NotExistGuildMember";
		public const string GuildMemberCountLimit = "GuildMemberCountLimit";

		public const string PvpRoomNotExist = "PvpRoomNotExist";
		public const string PvpRoomNotValid = "PvpRoomNotValid";
		public const string PvpRoomStateNotValid = "PvpRoomStateNotValid";
		public const string PvpRoomPlayersNotValid = "PvpRoomPlayersNotValid";
		/// <summary>
		/// PvpRedisError here and StageRedisError below are separate strings, even though they
		/// share the Redis part.
		/// </summary>
		public const string PvpRedisError = "PvpRedisError";
		public const string PvpDailyCountExceeded = "PvpDailyCountExceeded";

		public const string NotExistGMSetting = "NotExistGMSetting";
		public const string StageRedisError = "StageRedisError";
		public const string StageRedisNotExist = "StageRedisNotExist";
		public const string StageRedisStateError = "StageRedisStateError";

		public const string NotExistGuildBattle = "NotExistGuildBattle";
		public const string NotInTimeGuildBattle = "NotInTimeGuildBattle";
		public const string AlreadyOccupied = "AlreadyOccupied";
		public const string AlreadyTriedAnotherSlot = "AlreadyTriedAnotherSlot";
		public const string JoinDayGuildBattle = "JoinDayGuildBattle";

		/// <summary>
		/// This is the last entry, and its value is the plain string max. Being a string, unlike
		/// the last member of an enum, it carries no count of the entries above it.
		/// </summary>
		public const string max = "max";
	}
}
